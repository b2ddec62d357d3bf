/*
 * Holds the choices shown on the ready-to-install view: shortcuts, service start, extension,
 * dashboard and visualization bundles, data collection and installer id, each with a visibility
 * flag and some with an enabled flag. The constructor stores the given feature and persisted
 * configurations and sets the defaults; members it leaves alone, such as IsCentralRepository,
 * StartServicesWhenInstallationHasCompletedHasBeenInitialized and InstallerId, start as false or
 * null.
 */
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    public class ReadyToInstallUIConfiguration : BaseViewConfiguration
    {
        public ReadyToInstallUIConfiguration(IResourceHandler resourceHandler,
                                             ProductConfiguration productConfiguration,
                                             FeatureUIConfiguration featureUiConfiguration,
                                             PersistedConfigurationEntity persistedConfiguration,
                                             ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            FeatureUiConfiguration = featureUiConfiguration;
            // Desktop shortcuts and service start default to on and visible, and the non-admin
            // warning to hidden, until a caller changes them.
            CreateDesktopShortcuts = true;
            CreateDesktopShortcutsIsVisible = true;
            ServicesIsVisible = true;
            StartServicesWhenInstallationHasCompleted = true;
            PersistedConfiguration = persistedConfiguration;
            NonAdminWarningIsVisible = false;
            // Extension bundles start visible and selected, while dashboard and visualization
            // bundles start visible but disabled and unselected, so neither can be picked until a
            // caller enables it.
            InstallExtensionBundlesIsVisible = true;
            InstallExtensionBundles = true;
            InstallDashboardBundleIsVisible = true;
            InstallDashboardBundleIsEnabled = false;
            InstallDashboardBundle = false;
            InstallVisualizationBundleIsVisible = true;
            InstallVisualizationBundleIsEnabled = false;
            InstallVisualizationBundle = false;
            // Data collection is on by default here, unlike InstallFailureUIConfiguration, where
            // it starts false.
            CollectData = true;
        }

        public PersistedConfigurationEntity PersistedConfiguration { set; get; }
        public FeatureUIConfiguration FeatureUiConfiguration { set; get; }
        public bool CreateDesktopShortcuts { get; set; }
        public bool StartServicesWhenInstallationHasCompleted { get; set; }
        public bool StartServicesWhenInstallationHasCompletedHasBeenInitialized { get; set; }
        public bool ServicesIsVisible { get; set; }
        public bool IsCentralRepository { get; set; }
        public bool CreateDesktopShortcutsIsVisible { get; set; }
        public bool NonAdminWarningIsVisible { get; set; }
        public bool InstallExtensionBundlesIsVisible { get; set; }
        public bool InstallExtensionBundles { get; set; }
        public bool InstallDashboardBundleIsVisible { get; set; }
        public bool InstallDashboardBundleIsEnabled { get; set; }
        public bool InstallDashboardBundle { get; set; }
        public bool InstallVisualizationBundleIsVisible { get; set; }
        public bool InstallVisualizationBundleIsEnabled { get; set; }
        public bool InstallVisualizationBundle { get; set; }
        public bool CollectData { get; set; }
        public string InstallerId { get; set; }
    }
}
