using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Entities
{
    /// <summary>
    /// Start-up result of one installed service: the MSI error when it did not start, and where
    /// its logs are.
    /// </summary>
    public class ServiceEntity
    {
        public MsiServiceStartupEnum Service { get; set; }
        public string MsiError { get; set; }
        public string LogFolder { get; set; }
    }
}
