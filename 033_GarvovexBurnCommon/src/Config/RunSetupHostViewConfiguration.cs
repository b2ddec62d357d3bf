/*
 * Host page choice: a central flag, false by default, and host name.
 */
namespace Garvovex.Burn.Common.Config
{
    public class RunSetupHostViewConfiguration
    {
        public bool IsCentral { get; set; }
        public string HostName { get; set; }
    }
}
