/*
 * Gathers the screens for a shared-persistence upgrade: welcome, storage, quick server upgrade,
 * database listener, logging database and invalid certificate. The quick-upgrade child takes
 * several pieces pulled out of the existing setup and init configuration. Its nested service-user
 * view is then forced to use the username with the checkbox hidden.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class SharedPersistenceUpgradeUiConfiguration : BaseViewConfiguration
    {
        public WelcomeUIConfiguration WelcomeUiConfiguration { get; set; }
        public SharedPersistenceStorageUIConfiguration SharedPersistenceStorageUiConfiguration { get; set; }
        public ServerSetupQuickUpgradeUIConfiguration ServerSetupQuickUpgradeUiConfiguration { get; set; }
        public DatabaseListenerUIConfiguration DatabaseListenerUiConfiguration { get; set; }
        public LoggingDatabaseUIConfiguration LoggingDatabaseUiConfiguration { get; set; }
        public InvalidCertificateUIConfiguration InvalidCertificateUiConfiguration { get; set; }
        /// <summary>
        /// This is not set in the constructor, so it is false until a caller changes it.
        /// </summary>
        public bool IsSyncToSharedUpgrade { get; set; }
        public SharedPersistenceUpgradeUiConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, string postgreBinariesFolder, InitConfiguration initConfiguration, List<string> ipAddresses = null)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            WelcomeUiConfiguration = new WelcomeUIConfiguration(resourceHandler, false, productConfiguration, existingSetup);
            // This dereferences existingSetup.DestinationEntity and initConfiguration's host-name
            // and persisted configurations, so a null existingSetup or initConfiguration throws
            // here. The two-level nested initializer changes the existing sub-objects, so both
            // must be non-null after construction.
            ServerSetupQuickUpgradeUiConfiguration = new ServerSetupQuickUpgradeUIConfiguration(resourceHandler, existingSetup, postgreBinariesFolder, existingSetup.DestinationEntity, productConfiguration, initConfiguration.HostNameConfiguration, initConfiguration.PersistedConfiguration, initConfiguration)
            {
                ServiceUserViewExistingInstallationUiConfiguration = { ServiceUserViewUiConfiguration = { UseUserNameCheckboxVisible = false, UseUsername = true } }
            };
            SharedPersistenceStorageUiConfiguration = new SharedPersistenceStorageUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            DatabaseListenerUiConfiguration = new DatabaseListenerUIConfiguration(resourceHandler, productConfiguration, existingSetup, ipAddresses);
            LoggingDatabaseUiConfiguration = new LoggingDatabaseUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            InvalidCertificateUiConfiguration = new InvalidCertificateUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }
    }
}
