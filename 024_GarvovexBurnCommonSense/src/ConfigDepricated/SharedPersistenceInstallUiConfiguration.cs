/*
 * Gathers the screens for a fresh shared-persistence install: welcome, cluster, storage,
 * properties, database listener, server custom install and logging database. Every child shares
 * the resource handler and product configuration. The dump file and IP address list are optional
 * and are passed straight through to the one child that uses each. The service-user view is
 * adjusted after construction so the username is always used and its checkbox is hidden.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Common;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class SharedPersistenceInstallUiConfiguration : BaseViewConfiguration
    {
        public WelcomeUIConfiguration WelcomeUiConfiguration { get; set; }
        public ClusterUIConfiguration ClusterUiConfiguration { get; set; }
        public SharedPersistenceStorageUIConfiguration SharedPersistenceStorageUiConfiguration { get; set; }
        public SharedPersistencePropertiesUIConfiguration SharedPersistencePropertiesUiConfiguration { get; set; }
        public DatabaseListenerUIConfiguration DatabaseListenerUiConfiguration { get; set; }
        public SenseServerCustomInstallUIConfiguration SenseServerCustomInstallUiConfiguration { get; set; }
        public LoggingDatabaseUIConfiguration LoggingDatabaseUiConfiguration { get; set; }

        public SharedPersistenceInstallUiConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, string postgreBinariesFolder, InitConfiguration initConfiguration, string databaseDumpFile = "", List<string> ipAddresses = null)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            WelcomeUiConfiguration = new WelcomeUIConfiguration(resourceHandler, false, productConfiguration, existingSetup);
            ClusterUiConfiguration = new ClusterUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            SharedPersistenceStorageUiConfiguration = new SharedPersistenceStorageUIConfiguration(resourceHandler, productConfiguration, existingSetup);
            // These two read the inherited ExistingSetup property, while the other children get
            // the existingSetup parameter directly.
            SharedPersistencePropertiesUiConfiguration = new SharedPersistencePropertiesUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            DatabaseListenerUiConfiguration = new DatabaseListenerUIConfiguration(resourceHandler, productConfiguration, ExistingSetup, ipAddresses);
            // The nested initializer sets properties on the service-user object that the
            // constructor already made rather than replacing it. That object must therefore be
            // non-null after construction, or this line throws a NullReferenceException.
            SenseServerCustomInstallUiConfiguration = new SenseServerCustomInstallUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, initConfiguration, existingSetup, databaseDumpFile)
            {
                ServiceUserViewUiConfiguration = { UseUserNameCheckboxVisible = false, UseUsername = true }
            };
            LoggingDatabaseUiConfiguration = new LoggingDatabaseUIConfiguration(resourceHandler, productConfiguration, existingSetup);
        }
    }
}
