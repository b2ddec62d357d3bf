/*
 * View flow for the desktop install-location page. It mirrors the storage-location flow, but works
 * on Installdir and uses the install-dir expansion. Setup shows the expanded Installdir and
 * remembers it as a fallback. NavigateComplete accepts the chosen folder into the shared MSI
 * properties only if both the path and the permission checks return no message. Otherwise, unless
 * Cancel was pressed, it reverts the page to the fallback and clears the message.
 */
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Sense.Helpers;
using Garvovex.Burn.Flow.Common.ViewFlows;

namespace Garvovex.Burn.Flow.Sense.Desktop.ViewFlows
{
    public class InstallDesktopLocationFlow : InstallLocationFlow
    {
        private BrowseUiConfig _installLocationConfig;
        /// <summary>
        /// The expanded path from Setup, used to undo a rejected choice.
        /// </summary>
        private string _defaultPath;
        private PathExpandHelper _pathExpandHelper;

        public override ViewFlowEnum FlowId { get { return ViewFlowEnum.InstallLocation; } }

        public InstallDesktopLocationFlow(IFlowTools flowTools, BrowseDialogConfig installLocationDialogConfig, IViewDisplayer viewDisplayer)
            : base(flowTools, installLocationDialogConfig, viewDisplayer)
        {
            ViewDisplayer = viewDisplayer;
            Config = installLocationDialogConfig;
            FlowTools = flowTools;
            // The helper turns the stored Installdir value into a path that can be shown in the
            // browse control.
            _pathExpandHelper = new PathExpandHelper(FlowTools);
        }

        public override void Setup()
        {
            base.Setup();

            _installLocationConfig = Config.ViewDisplayerArgs.Configuration as BrowseUiConfig;

            // The flag asks the browse page to show its path information message.
            _installLocationConfig.ShowPathInformationMessage = true;   // Show path information message

            var initFlowConfig = Config.InitFlowConfig as DesktopInitFlowConfig;

            var installDir = initFlowConfig.DesktopMsiProperties.Installdir;

            installDir = _pathExpandHelper.ExpandInstallDir(installDir);

            _installLocationConfig.Destination.Destination = installDir;

            _defaultPath = installDir;
        }

        public override void NavigateComplete()
        {
            base.NavigateComplete();

            // This cast expects the desktop init config, whose MSI properties the later flows and
            // the installer read.
            var config = Config.InitFlowConfig as DesktopInitFlowConfig;

            var destination = _installLocationConfig.Destination.Destination;

            _installLocationConfig.PathValidationMessage = ValidatePath(destination);

            // The permission check is skipped once the path check has already failed.
            if (string.IsNullOrEmpty(_installLocationConfig.PathValidationMessage))
                _installLocationConfig.PathValidationMessage = ValidateFilePermissions(destination);

            // Only a valid folder reaches the MSI properties.
            if (string.IsNullOrEmpty(_installLocationConfig.PathValidationMessage))
            {
                // Installdir changes only when both checks return null or empty.
                config.DesktopMsiProperties.Installdir = destination;
                _installLocationConfig.Destination.Destination = destination;
            }

            // A missing input message counts as not Cancel, so a rejected path is still reset and
            // the message cleared.
            if (ViewDisplayer.InputMessage?.Action != ButtonEnum.CancelButtonPressed)
            {
                if (!string.IsNullOrEmpty(_installLocationConfig.PathValidationMessage)) _installLocationConfig.Destination.Destination = _defaultPath;

                ResetValidationEffects(_installLocationConfig);
            }
        }

        private string ValidateFilePermissions(string destination)
        {
            return FlowTools.SecurityPermissionsEvaluator.UserHasReadAndWriteAccessToFolder(destination);
        }

        private string ValidatePath(string path)
        {
            return FlowTools.ValidationManager.ValidatePath(path);
        }

        private void ResetValidationEffects(BrowseUiConfig browseViewUiConfiguration)
        {
            browseViewUiConfiguration.PathValidationMessage = string.Empty;
        }
    }
}
