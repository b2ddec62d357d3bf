using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Choice of the logging database: none, a new local one or an existing one.
    /// </summary>
    public class LoggingDatabaseUIConfiguration : BaseViewConfiguration
    {
        public LoggingDatabaseUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
        }

        public bool ConfigureLogging { get; set; }
        public bool UseExistingDatabase { get; set; }
        public bool CanUseLocalDb { get; set; }
    }
}
