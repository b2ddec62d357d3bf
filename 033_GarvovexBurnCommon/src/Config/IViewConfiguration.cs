/*
 * View contract combining product and UI configuration with settable button visibility.
 */
namespace Garvovex.Burn.Common.Config
{
    public interface IViewConfiguration : IProductConfiguration, IUiConfig
    {
        ButtonConfiguration ButtonConfiguration { get; set; }
    }
}
