/*
 * Contract pairing a settable host view configuration with a common server configuration.
 */
namespace Garvovex.Burn.Common.Config
{
    public interface IRunServerConfiguration
    {
        RunSetupHostViewConfiguration RunSetupHostViewConfiguration { get; set; }
        RunSetupCommonServerConfiguration RunSetupCommonServerConfiguration { get; set; }
    }
}
