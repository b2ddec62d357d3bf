using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    /// <summary>
    /// Pages of a custom server install: the service user and the repository database, which may
    /// be restored from a dump file.
    /// </summary>
    public class SenseServerCustomInstallUIConfiguration : BaseViewConfiguration
    {
        /// <summary>
        /// Both pages are built here from the same resource handler, product configuration and
        /// existing setup that the base receives.
        /// </summary>
        public SenseServerCustomInstallUIConfiguration(IResourceHandler resourceHandler, string postgreBinariesFolder, ProductConfiguration productConfiguration, InitConfiguration initConfiguration, ExistingSetupEntity existingSetup, string databaseDumpFile)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            InitConfiguration = initConfiguration;
            ServiceUserViewUiConfiguration = new ServiceUserViewUIConfiguration(resourceHandler, false, productConfiguration, existingSetup);
            // Only the database page gets the dump file; the service user page is built without
            // one.
            PostgreDatabaseUiConfiguration = new PostgreDatabaseUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, null, existingSetup, databaseDumpFile);
        }

        public InitConfiguration InitConfiguration { get; set; }
        public ServiceUserViewUIConfiguration ServiceUserViewUiConfiguration { get; set; }
        public PostgreDatabaseUIConfiguration PostgreDatabaseUiConfiguration { get; set; }
    }
}
