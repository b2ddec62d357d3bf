/*
 * View flow for the desktop storage-location page. Setup fills the browse page with the expanded
 * Storagedir and keeps that path as a fallback. NavigateComplete checks the path the user chose,
 * then its read/write access. Only a path that passes both checks is written back to the shared
 * MSI properties. On any button other than Cancel, a rejected path is replaced by the fallback and
 * the message is cleared.
 */
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.FlowHelpers;
using Garvovex.Burn.Flow.Common.ViewFlows;
using Garvovex.Burn.Common.Config.FlowConfig;
using Garvovex.Burn.Common.Sense.Config.Navigation;
using Garvovex.Burn.Common.Config;
using System;
using Garvovex.Burn.Common.Sense.Helpers;

namespace Garvovex.Burn.Flow.Sense.Desktop.ViewFlows
{
    public class DesktopStorageLocationFlow : InstallLocationFlow
    {
        /// <summary>
        /// This is the page's UI configuration, taken from the view displayer arguments during
        /// Setup; NavigateComplete relies on Setup having run first.
        /// </summary>
        private BrowseUiConfig _storageLocationConfig;
        /// <summary>
        /// The expanded path shown when the page was set up, restored when the user's choice fails
        /// validation.
        /// </summary>
        private string _defaultPath;
        private PathExpandHelper _pathExpandHelper;

        public override ViewFlowEnum FlowId { get { return ViewFlowEnum.StorageLocation; } }

        public DesktopStorageLocationFlow(IFlowTools flowTools, BrowseDialogConfig storageLocationDialogConfig, IViewDisplayer viewDisplayer)
            : base(flowTools, storageLocationDialogConfig, viewDisplayer)
        {
            ViewDisplayer = viewDisplayer;
            Config = storageLocationDialogConfig;
            FlowTools = flowTools;
            // The helper turns the stored Storagedir into a displayable path, for example one that
            // still holds a bracketed folder property.
            _pathExpandHelper = new PathExpandHelper(FlowTools);
        }

        public override void Setup()
        {
            base.Setup();

            _storageLocationConfig = Config.ViewDisplayerArgs.Configuration as BrowseUiConfig;

            // Setup fails fast here because the rest of Setup and NavigateComplete read and write
            // this configuration.
            if (_storageLocationConfig == null) throw new NullReferenceException("Failed to retrieve BrowseUiConfig");

            _storageLocationConfig.ShowPathInformationMessage = true;   // Show path information message

            // The 'as' cast relies on the init config being the desktop type; the MSI properties
            // it carries are the ones DesktopInitFlow filled.
            var initFlowConfig = Config.InitFlowConfig as DesktopInitFlowConfig;

            var storageDir = initFlowConfig.DesktopMsiProperties.Storagedir;

            storageDir = _pathExpandHelper.ExpandStoragePath(storageDir);

            _storageLocationConfig.Destination.Destination = storageDir;

            _defaultPath = storageDir;

            _storageLocationConfig.Title = FlowTools.ResourceHandler.GetStringResource("DESKTOP_STORAGE_LOCATION_VIEW_TITLE_TEXT");

            // The product name is passed as the only format argument to the localized text.
            _storageLocationConfig.Text = String.Format(FlowTools.ResourceHandler.GetStringResource("DESKTOP_STORAGE_LOCATION_VIEW_TEXT"), Config.ViewDisplayerArgs.Configuration.ProductConfig.ProductName);
        }

        /// <summary>
        /// The base navigation runs first; this override then validates whatever path the page
        /// currently holds.
        /// </summary>
        public override void NavigateComplete()
        {
            base.NavigateComplete();

            var config = Config.InitFlowConfig as DesktopInitFlowConfig;

            var destination = _storageLocationConfig.Destination.Destination;

            _storageLocationConfig.PathValidationMessage = ValidatePath(destination);

            // Permissions are checked only once the path itself is valid, so the message always
            // reports the first failure.
            if (string.IsNullOrEmpty(_storageLocationConfig.PathValidationMessage))
                _storageLocationConfig.PathValidationMessage = ValidateFilePermissions(destination);

            // Only a valid path is written to the properties.
            if (string.IsNullOrEmpty(_storageLocationConfig.PathValidationMessage))
            {
                _storageLocationConfig.Destination.Destination = destination;
                // Storagedir is changed only here, so a rejected path leaves the value from init
                // or the command line in place.
                config.DesktopMsiProperties.Storagedir = destination;
            }

            // The null-conditional treats a missing input message as not Cancel, so reverting and
            // clearing still happen.
            if (ViewDisplayer.InputMessage?.Action != ButtonEnum.CancelButtonPressed)
            {
                // For example, an unwritable folder leaves a message, the page reverts to
                // _defaultPath, and then the message is cleared.
                if (!string.IsNullOrEmpty(_storageLocationConfig.PathValidationMessage)) _storageLocationConfig.Destination.Destination = _defaultPath;

                ResetValidationEffects(_storageLocationConfig);
            }
        }

        private string ValidatePath(string path)
        {
            return FlowTools.ValidationManager.ValidatePath(path);
        }

        private string ValidateFilePermissions(string destination)
        {
            return FlowTools.SecurityPermissionsEvaluator.UserHasReadAndWriteAccessToFolder(destination);
        }

        private void ResetValidationEffects(BrowseUiConfig browseViewUiConfiguration)
        {
            browseViewUiConfiguration.PathValidationMessage = string.Empty;
        }
    }
}
