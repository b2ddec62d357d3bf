/*
 * Builds every sub-configuration the install views need, all within one constructor.
 * InitConfiguration is created first because ExistingSetup is read from it, and that setup is then
 * passed to each later configuration. The base constructor gets null for the existing setup, so
 * ExistingSetup is only meaningful after it is filled from InitConfiguration. The optional dump
 * file and IP addresses reach only the shared-persistence configuration.
 */
using System.Collections.Generic;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Sense.Config.SharedPersistence;
using Garvovex.Burn.Common.Sense.Interfaces;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class InstallUIConfiguration: BaseViewConfiguration, IFallbackConfiguration
    {
        //full install
        public bool SkipUserValidation { get; set; }

        /// <summary>
        /// databaseDumpFile defaults to an empty string and ipAddresses to null; both are passed on
        /// to SharedPersistenceUiConfiguration unchanged.
        /// </summary>
        public InstallUIConfiguration(IResourceHandler resourceHandler, bool skipUserValidation, string postgreBinariesFolder, ProductConfiguration productConfiguration,
            string databaseDumpFile = "", List<string> ipAddresses = null) 
            : base(resourceHandler, productConfiguration, null)
        {
            SkipUserValidation = skipUserValidation;
            // Every instance starts in quick-install mode.
            QuickInstall = true;

            InitConfiguration = new InitConfiguration(productConfiguration);
            // This must run before the constructors below, each of which receives ExistingSetup;
            // moving it later would give them the value left from the null passed to the base.
            ExistingSetup = InitConfiguration.ExistingSetup;

            PrerequisiteConfiguration = new PrerequisiteConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            // PatchUIConfiguration and UpdateConfiguration also take InitConfiguration, so both
            // depend on it being built first.
            PatchUiConfiguration = new PatchUIConfiguration(resourceHandler, productConfiguration, ExistingSetup, InitConfiguration);
            UpdateConfiguration = new UpdateConfiguration(resourceHandler, productConfiguration, InitConfiguration, ExistingSetup);
            ProgressUiConfiguration = new ProgressUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);
            // Takes the pending launch action from the product configuration.
            RunSetupConfiguration = new RunSetupConfiguration(productConfiguration.PendingLaunchAction, productConfiguration);
            GeneralErrorUiConfiguration = new ErrorUIConfiguration(resourceHandler, productConfiguration, ExistingSetup);

            // Gets a literal false where the storage configurations below get skipUserValidation.
            StorageModeUiConfiguration = new StorageModeUiConfiguration(resourceHandler, false, productConfiguration, ExistingSetup);

            // The Postgre binaries folder goes to both the local-storage and the
            // shared-persistence configurations.
            LocalStorageUiConfiguration = new LocalStorageUiConfiguration(resourceHandler, skipUserValidation, postgreBinariesFolder, productConfiguration, ExistingSetup, InitConfiguration);

            SharedPersistenceUiConfiguration = new SharedPersistenceUiConfiguration(resourceHandler, skipUserValidation, productConfiguration, ExistingSetup, postgreBinariesFolder, InitConfiguration,
                    databaseDumpFile, ipAddresses);
        }

        public InitConfiguration InitConfiguration { get; set; }

        public PatchUIConfiguration PatchUiConfiguration { get; set; }

        public PrerequisiteConfiguration PrerequisiteConfiguration { get; set; }

        public UpdateConfiguration UpdateConfiguration { get; set; }

        public ProgressUIConfiguration ProgressUiConfiguration { get; set; }

        public RunSetupConfiguration RunSetupConfiguration { get; set; }

        public ErrorUIConfiguration GeneralErrorUiConfiguration { get; set; }

        // View manipulation
        public bool QuickInstall { get; set; }

        public StorageModeUiConfiguration StorageModeUiConfiguration { get; set; }

        public LocalStorageUiConfiguration LocalStorageUiConfiguration { get; set; }

        public SharedPersistenceUiConfiguration SharedPersistenceUiConfiguration { get; set; }
    }
}
