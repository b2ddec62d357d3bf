/*
 * Contract exposing a single settable ErrorUIConfiguration for general errors.
 */
namespace Garvovex.Burn.Common.Config
{
    public interface IFallbackConfiguration
    {
        ErrorUIConfiguration GeneralErrorUiConfiguration { get; set; }
    }
}
