/*
 * Builds the per-screen settings for a local-storage setup flow and exposes them as properties.
 * The constructor hands every child the same resource handler and existing setup, and every child
 * except the welcome screen also gets the binaries folder and init configuration. It marks the
 * flow as a quick install and records the user-validation flag for callers to read.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;
using SelneTro.Common;

namespace Garvovex.Burn.Common.Sense.ConfigDepricated
{
    public class LocalStorageUiConfiguration : BaseViewConfiguration
    {
        public InitConfiguration InitConfiguration { get; set; }
        public WelcomeUIConfiguration WelcomeUiConfiguration { get; set; }
        public QuickInstallUIConfiguration QuickInstallUiConfiguration { get; set; }
        public QuickUpgradeUIConfiguration QuickUpgradeUiConfiguration { get; set; }
        public CustomInstallUIConfiguration CustomInstallUiConfiguration { get; set; }
        public CustomUpgradeUIConfiguration CustomUpgradeUiConfiguration { get; set; }
        public bool QuickInstall { get; set; }
        public bool SkipUserValidation { get; set; }

        /// <summary>
        /// Children are built after ExistingSetup is assigned because they read the property rather
        /// than the parameter. The install and upgrade constructors take existingSetup and
        /// productConfiguration in opposite orders, so check argument order when editing these
        /// calls.
        /// </summary>
        public LocalStorageUiConfiguration(IResourceHandler resourceHandler, bool skipUserValidation, string postgreBinariesFolder, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup, InitConfiguration initConfiguration)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            SkipUserValidation = skipUserValidation;
            // Quick install is always selected here, whatever the caller passes.
            QuickInstall = true;
            InitConfiguration = initConfiguration;
            ExistingSetup = existingSetup;
            // The welcome screen gets a fixed false flag and no binaries folder or init
            // configuration.
            WelcomeUiConfiguration = new WelcomeUIConfiguration(resourceHandler, false, productConfiguration, ExistingSetup);
            QuickInstallUiConfiguration = new QuickInstallUIConfiguration(resourceHandler, postgreBinariesFolder, ProductConfiguration, ExistingSetup, InitConfiguration);
            QuickUpgradeUiConfiguration = new QuickUpgradeUIConfiguration(resourceHandler, postgreBinariesFolder, ExistingSetup, productConfiguration, InitConfiguration);
            CustomInstallUiConfiguration = new CustomInstallUIConfiguration(resourceHandler, postgreBinariesFolder, productConfiguration, ExistingSetup, InitConfiguration);
            CustomUpgradeUiConfiguration = new CustomUpgradeUIConfiguration(resourceHandler, postgreBinariesFolder, ExistingSetup, productConfiguration, InitConfiguration);
        }
    }
}
