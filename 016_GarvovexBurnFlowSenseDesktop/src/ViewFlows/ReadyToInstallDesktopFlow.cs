/*
 * View flow for the desktop ready-to-install page. On an upgrade, Setup preselects each bundle
 * checkbox from the per-user registry, and turns on the extension-bundles switch when either
 * bundle was installed. NavigateComplete handles only the Next and Cancel buttons. It writes the
 * chosen bundle flags into the shared MSI properties, then either fixes the serialization folder
 * for a custom install, or resets the directories to the dialog's defaults on a fresh standard
 * install.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.Config.Dialog;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Flow.Common.ViewFlows;

namespace Garvovex.Burn.Flow.Sense.Desktop.ViewFlows
{
    public class ReadyToInstallDesktopFlow : ReadyToInstallFlow {
        private ReadyToInstallUiConfig _readyToInstallUiConfiguration;

        public ReadyToInstallDesktopFlow(IFlowTools flowTools, ReadyToInstallDesktopDialogConfig readyToInstallConfig, IViewDisplayer viewDisplayer)
            : base(flowTools, readyToInstallConfig, viewDisplayer)
        {
            ViewDisplayer = viewDisplayer;
            Config = readyToInstallConfig;
            FlowTools = flowTools;
        }

        public override void Setup() {
            base.Setup();

            _readyToInstallUiConfiguration = Config.ViewDisplayerArgs.Configuration as ReadyToInstallUiConfig;

            // A non-empty InstalledVersion marks an upgrade. For example, registry values of 1 for
            // dashboard and 0 for visualization give dashboard true, visualization false and
            // extension bundles true.
            if (!string.IsNullOrEmpty(_readyToInstallUiConfiguration.ProductConfig.InstalledVersion))
            {
                _readyToInstallUiConfiguration.InstallDashboardBundle = FlowTools.SystemDependencyManager.GetRegistryKey<int>(@"HKEY_CURRENT_USER\Software\Garvovex\Sense", "Dashboard-bundle", 0) == 1;
                _readyToInstallUiConfiguration.InstallExtensionBundles = _readyToInstallUiConfiguration.InstallDashboardBundle;
            }

            if (!string.IsNullOrEmpty(_readyToInstallUiConfiguration.ProductConfig.InstalledVersion))
            {
                _readyToInstallUiConfiguration.InstallVisualizationBundle = FlowTools.SystemDependencyManager.GetRegistryKey<int>(@"HKEY_CURRENT_USER\Software\Garvovex\Sense", "Visualization-bundle", 0) == 1;
                // The OR keeps the switch on when the dashboard block already set it.
                _readyToInstallUiConfiguration.InstallExtensionBundles = _readyToInstallUiConfiguration.InstallExtensionBundles || _readyToInstallUiConfiguration.InstallVisualizationBundle;
            }
        }

        public override void NavigateBegin() {
            base.NavigateBegin();
        }

        public override void NavigateComplete() {
            base.NavigateComplete();

            // Only Next and Cancel go on; any other action returns before the MSI properties are
            // touched.
            var isNotNext = !ViewDisplayer.InputMessage.Action.Equals(ButtonEnum.NextButtonPressed);
            var isNotBack = !ViewDisplayer.InputMessage.Action.Equals(ButtonEnum.CancelButtonPressed);

            if (isNotNext && isNotBack) return;

            var config = Config as ReadyToInstallDesktopDialogConfig;

            var defaultConfig = Config.InitFlowConfig as DesktopInitFlowConfig;

            // Each bundle is installed only when its own checkbox and the extension-bundles switch
            // are both set; switching the master off clears both flags.
            defaultConfig.DesktopMsiProperties.InstallDashboardBundle = _readyToInstallUiConfiguration.InstallExtensionBundles && _readyToInstallUiConfiguration.InstallDashboardBundle;
            defaultConfig.DesktopMsiProperties.InstallVisualizationBundle = _readyToInstallUiConfiguration.InstallExtensionBundles && _readyToInstallUiConfiguration.InstallVisualizationBundle;

            if (config.IsCustomInstall)
            {
                // The folder always ends in a backslash; for example "C:\Apps" becomes "C:\Apps\",
                // while "C:\Apps\" is kept as is.
                defaultConfig.SerializationFolder =  defaultConfig.DesktopMsiProperties.Installdir.EndsWith(@"\") ? defaultConfig.DesktopMsiProperties.Installdir : defaultConfig.DesktopMsiProperties.Installdir + @"\";
            }
            else
            {
                // On an upgrade the standard path keeps the existing directories; only a fresh
                // standard install overwrites them with the dialog's default locations.
                if (!string.IsNullOrEmpty(Config.InitFlowConfig.ProductConfig.InstalledVersion)) { return; }
                defaultConfig.DesktopMsiProperties.Storagedir = config.DefaultStorageLocation;
                defaultConfig.DesktopMsiProperties.Installdir = config.DefaultInstallLocation;
            }
        }
    }
}
