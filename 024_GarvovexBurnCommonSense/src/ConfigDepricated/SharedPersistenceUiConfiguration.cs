/*
 * Wraps the shared-persistence install and upgrade settings, building both trees up front from the
 * same inputs so either flow can be shown. It keeps the user-validation flag as its own property
 * for callers to read.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Common;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class SharedPersistenceUiConfiguration : BaseViewConfiguration
    {
        public SharedPersistenceInstallUiConfiguration SharedPersistenceInstallUiConfiguration { get; set; }
        public SharedPersistenceUpgradeUiConfiguration SharedPersistenceUpgradeUiConfiguration { get; set; }
        public bool SkipUserValidation { get; set; }

        public SharedPersistenceUiConfiguration(IResourceHandler resourceHandler, bool skipUserValidation, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, string postgresBinariesFolder, InitConfiguration initConfiguration, string databaseDumpFile = "", List<string> ipAddresses = null)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // The flag is only stored; neither child receives it.
            SkipUserValidation = skipUserValidation;
            SharedPersistenceInstallUiConfiguration =
                new SharedPersistenceInstallUiConfiguration(resourceHandler, productConfiguration, existingSetup, postgresBinariesFolder, initConfiguration, databaseDumpFile, ipAddresses);
            // The upgrade branch gets the IP list but not the database dump file, which only the
            // install branch uses.
            SharedPersistenceUpgradeUiConfiguration =
                new SharedPersistenceUpgradeUiConfiguration(resourceHandler, productConfiguration, existingSetup, postgresBinariesFolder, initConfiguration, ipAddresses);
        }
    }
}
