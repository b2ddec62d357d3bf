/*
 * Initialisation step for the desktop installer. Execute first maps the command line onto the
 * shared DesktopMsiProperties. It then checks that the install and storage directories are either
 * both left at their defaults or both supplied and valid. Finally it fills any bundle flag the
 * command line did not name from the per-user registry, so an upgrade keeps the bundles already
 * installed. The properties object comes from the init config and is shared with the later view
 * flows, which read and change it.
 */
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Config.Bundle;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Flow.Common.ActionFlows;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Sense.Config;
using Garvovex.Burn.Common.Sense.Interfaces;
using Garvovex.Burn.Common.Config.Action;

namespace Garvovex.Burn.Flow.Sense.Desktop
{
    public class DesktopInitFlow : InitFlow<DesktopInitFlowConfig, IPrerequisiteFlowHelper>, IDesktopInitFlow
    {
        private readonly DesktopMsiProperties _desktopMsiProperties;
        private readonly DesktopCommandLineArguments _commandLine;
        /// <summary>
        /// The unexpanded default values for Installdir and Storagedir; a property still equal to
        /// one of these is treated as not supplied by the user.
        /// </summary>
        private const string LOCAL_APP_DATA_FOLDER = "[LocalAppDataFolder]Programs\\Garvovex\\Sense";
        private const string PERSONAL_FOLDER = "[PersonalFolder]Garvovex";

        public ISensePrerequisiteFlowHelper PrerequisiteFlowHelper { get; }

        public DesktopInitFlow(IFlowTools flowTools, DesktopInitFlowConfig initFlowConfig, IPrerequisiteFlowHelper prerequisiteFlowHelper) : base(flowTools, initFlowConfig, prerequisiteFlowHelper)
        {
            _desktopMsiProperties = initFlowConfig.DesktopMsiProperties;
            _commandLine = initFlowConfig.CommandLineArguments;
            // The 'as' cast leaves this property null when the helper does not implement
            // ISensePrerequisiteFlowHelper.
            PrerequisiteFlowHelper = prerequisiteFlowHelper as ISensePrerequisiteFlowHelper;
        }

        public override void Execute()
        {
            // The order matters: validation must see the command-line values, and the registry
            // fallback must run after mapping, because the mapper sets both bundle flags
            // unconditionally.
            if (!SetupHasRun) Setup();
            HandleCommandLine();
            ValidateInstallAndStorageDir();
            HandleObjectBundlesOnUpgrade();
        }

        private void ValidateInstallAndStorageDir()
        {
            // The comparison is exact and case-sensitive, so any change to the default string,
            // even in letter case, counts as a supplied directory.
            var installDirCheckEnabled = !_desktopMsiProperties.Installdir.Equals(LOCAL_APP_DATA_FOLDER);
            var storageDirCheckEnabled = !_desktopMsiProperties.Storagedir.Equals(PERSONAL_FOLDER);

            // exclusive or
            if (installDirCheckEnabled != storageDirCheckEnabled)
            {
                throw new System.Exception("Both 'installdir' and 'storagepath' must be supplied");
            }

            if (installDirCheckEnabled) {
                ValidatePath("installdir", _desktopMsiProperties.Installdir);
            }

            if (storageDirCheckEnabled) {
                ValidatePath("storagepath", _desktopMsiProperties.Storagedir);
            }
        }

        private void ValidatePath(string pathName, string path)
        {
            IValidationManager validationManager = FlowTools.ValidationManager;
            // A null or empty result means the path is acceptable; any other text is the failure
            // reason and is put into the exception message.
            var result = validationManager.ValidatePath(path);
            if (!string.IsNullOrEmpty(result))
            {
                var message = "Validation of " + pathName + " failed: " + result;
                throw new System.Exception(message);
            }
        }

        protected override void HandleCommandLine()
        {
            var mapper = new DesktopCommandLineToMsiPropertyMapper();
            mapper.RetrieveCommandLine(_commandLine, _desktopMsiProperties);
        }

        /// <summary>
        /// When the command line named a bundle, its flag stays as the mapper set it; otherwise the
        /// registry decides, so a plain upgrade reinstalls what was there before.
        /// </summary>
        private void HandleObjectBundlesOnUpgrade()
        {
            if (!IsDashboardBundleProvidedInCommandLine())
            {
                _desktopMsiProperties.InstallDashboardBundle = IsDashboardBundleInstalled();
            }

            if (!IsVisualizationBundleProvidedInCommandLine())
            {
                _desktopMsiProperties.InstallVisualizationBundle = IsVisualizationBundleInstalled();
            }
        }

        private bool IsDashboardBundleProvidedInCommandLine()
        {
            // This is the same test as the mapper's, so the two agree on whether the flag came
            // from the command line.
            if (!string.IsNullOrEmpty(_commandLine.BundleInstall))
            {
                if (!(!_commandLine.BundleInstall.Contains("dashboard") && !_commandLine.BundleInstall.Contains("dash")) ||
                     _commandLine.BundleInstall.Contains("da"))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsDashboardBundleInstalled()
        {
            // A missing registry value falls back to 0, which reads as not installed; only the
            // exact value 1 counts as installed.
            var installed = FlowTools.SystemDependencyManager.GetRegistryKey<int>(@"HKEY_CURRENT_USER\Software\Garvovex\Sense", "Dashboard-bundle", 0) == 1;
            return installed;
        }

        private bool IsVisualizationBundleProvidedInCommandLine()
        {
            // This reduces to "contains vi", matching the mapper's visualization test.
            if (!string.IsNullOrEmpty(_commandLine.BundleInstall))
            {
                if (!(!_commandLine.BundleInstall.Contains("visualization") && !_commandLine.BundleInstall.Contains("visual")) ||
                     _commandLine.BundleInstall.Contains("vi"))
                {
                    return true;
                }
            }
            return false;
        }

        private bool IsVisualizationBundleInstalled()
        {
            // Same rule as the dashboard check: only a stored value of 1 means installed.
            var installed = FlowTools.SystemDependencyManager.GetRegistryKey<int>(@"HKEY_CURRENT_USER\Software\Garvovex\Sense", "Visualization-bundle", 0) == 1;
            return installed;
        }
    }
}
