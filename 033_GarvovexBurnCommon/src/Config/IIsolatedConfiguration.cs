/*
 * Contract for types carrying a settable IsolatedConfiguration instance.
 */
namespace Garvovex.Burn.Common.Config
{
    public interface IIsolatedConfiguration
    {
        IsolatedConfiguration IsolatedConfiguration { get; set; }
    }
}
