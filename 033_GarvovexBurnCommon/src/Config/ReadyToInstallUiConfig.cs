using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the final confirmation page before install. Shortcuts, services and extension
    /// bundles default to on.
    /// </summary>
    public class ReadyToInstallUiConfig : BaseUiConfig
    {
        public ReadyToInstallUiConfig(ProductConfig productConfig,
            FeatureUIConfiguration featureUiConfiguration, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            FeatureUiConfiguration = featureUiConfiguration;
            CreateDesktopShortcuts = true;
            CreateDesktopShortcutsIsVisible = true;
            ServicesIsVisible = true;
            StartServicesWhenInstallationHasCompleted = true;
            InstallExtensionBundlesIsVisible = true;
            InstallExtensionBundles = true;

            // The dashboard and visualization bundles start shown but disabled and unchecked, so
            // they must be turned on on purpose.
            InstallDashboardBundleIsVisible = true;
            InstallDashboardBundleIsEnabled = false;
            InstallDashboardBundle = false;

            InstallVisualizationBundleIsVisible = true;
            InstallVisualizationBundleIsEnabled = false;
            InstallVisualizationBundle = false;
        }

        public FeatureUIConfiguration FeatureUiConfiguration { get; set; }

        /// <summary>
        /// True if the desktop shortcuts should be created.
        /// </summary>
        public bool CreateDesktopShortcuts { get; set; }

        /// <summary>
        /// True if the services should be started after installation.
        /// </summary>
        public bool StartServicesWhenInstallationHasCompleted { get; set; }

        /// <summary>
        /// Tells whether the start services default has already been applied, so it is not reset
        /// when the user comes back to this page.
        /// </summary>
        public bool StartServicesWhenInstallationHasCompletedHasBeenInitialized { get; set; }

        /// <summary>
        /// True if the services should be visible, otherwise false.
        /// </summary>
        public bool ServicesIsVisible { get; set; }

        /// <summary>
        /// Flag to know whether the installation should be running as a central repository instance.
        /// </summary>
        public bool IsCentralRepository { get; set; }

        /// <summary>
        /// Whether the desktop shortcuts option is visible or not.
        /// </summary>
        public bool CreateDesktopShortcutsIsVisible { get; set; }

        public bool InstallExtensionBundlesIsVisible { get; set; }
        public bool InstallExtensionBundles { get; set; }

        public bool InstallDashboardBundleIsVisible { get; set; }
        public bool InstallDashboardBundleIsEnabled { get; set; }
        public bool InstallDashboardBundle { get; set; }

        public bool InstallVisualizationBundleIsVisible { get; set; }
        public bool InstallVisualizationBundleIsEnabled { get; set; }
        public bool InstallVisualizationBundle { get; set; }
    }
}
