/*
 * Shows installation progress for the setup UI. MessageHelper events are turned into bound
 * properties: a percentage, the current package, a localized action text and a detailed message.
 * The constructor subscribes to five events and Dispose(true) detaches them. InitializeViewModel
 * fills the titles and resets state, then announces the view through MessageHelper. The
 * close-on-success choice and the restart flag are written into the shared ProgressResults of the
 * configuration. Once a rollback progress type arrives, later progress types are ignored.
 */
using System.ComponentModel.Composition;

using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("GenericProgressViewModel")]
    public class GenericProgressViewModel : ButtonViewModel
    {
        #region Properties
        /// <summary>
        /// Null until InitializeViewModel has stored a ProgressUiConfig. CloseSetupOnSuccess and
        /// UpdateInstallCompleted dereference it.
        /// </summary>
        public ProgressUiConfig Config => _configuration as ProgressUiConfig;

        public int InstallValue
        {
            get
            {
                return Get(() => InstallValue);
            }
            set
            {
                Set(() => InstallValue, value);
            }
        }
        
        public string CurrentPackage
        {
            get
            {
                return Get(() => CurrentPackage);
            }
            set
            {
                Set(() => CurrentPackage, value);
            }
        }

        public string ProgressType
        {
            get
            {
                return Get(() => ProgressType);
            }
            set
            {
                Set(() => ProgressType, value);
            }
        }

        public string DetailedMessage
        {
            get
            {
                return Get(() => DetailedMessage);
            }
            set
            {
                Set(() => DetailedMessage, value);
            }
        }

        public string Title
        {
            get
            {
                return Get(() => Title);
            }
            set
            {
                Set(() => Title, value);
            }
        }

        /// <summary>
        /// Besides updating the bound value, every assignment is copied into
        /// Config.ProgressResults, so the choice is visible to code reading that configuration.
        /// </summary>
        public bool CloseSetupOnSuccess
        {
            get
            {
                return Get(() => CloseSetupOnSuccess);
            }
            set
            {
                Set(() => CloseSetupOnSuccess, value);

                Config.ProgressResults.CloseSetupOnSuccess = value;
            }
        }

        public string CloseSetupOnSuccessText
        {
            get
            {
                return Get(() => CloseSetupOnSuccessText);
            }
            set
            {
                Set(() => CloseSetupOnSuccessText, value);
            }
        }
        #endregion


        #region ctor
        /// <summary>
        /// Subscriptions start at construction, before InitializeViewModel, so events raised
        /// earlier still update the properties.
        /// </summary>
        [ImportingConstructor]
        public GenericProgressViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            InstallValue = 0;
            CurrentPackage = "";

            // MessageHelper keeps these handlers, and with them this instance, until Dispose(true)
            // removes them.
            MessageHelper.ProgressTypeReceived += MessageHelper_ProgressTypeReceived;
            MessageHelper.ProgressReceived += MessageHelper_ProgressReceived;
            MessageHelper.PackageNameReceived += MessageHelper_PackageNameReceived;
            MessageHelper.DetailedMsiMessageReceived += MessageHelper_DetailedMsiMessageReceived;
            MessageHelper.InstallCompletedReceived += MessageHelper_InstallCompletedReceived;
        }
        #endregion

        /// <summary>
        /// Starts in the staging state with an empty detailed message and close-on-success off.
        /// CloseSetupOnSuccess is assigned after the base call because its setter needs Config.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            Title = Config.Title;
            ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_STAGING");
            CloseSetupOnSuccessText = ResourceHandler.GetStringResource("PROGRESS_VIEW_CLOSE_SETUP_ON_SUCCESS");
            DetailedMessage = "";
            CloseSetupOnSuccess = false;

            // Raised last, so listeners see the view with its properties already populated.
            MessageHelper.RaiseProgressViewInitialized();
        }

        /// <summary>
        /// Must remove exactly the handlers added in the constructor.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                MessageHelper.ProgressTypeReceived -= MessageHelper_ProgressTypeReceived;
                MessageHelper.ProgressReceived -= MessageHelper_ProgressReceived;
                MessageHelper.PackageNameReceived -= MessageHelper_PackageNameReceived;
                MessageHelper.DetailedMsiMessageReceived -= MessageHelper_DetailedMsiMessageReceived;
                MessageHelper.InstallCompletedReceived -= MessageHelper_InstallCompletedReceived;
            }
        }

        #region Message Helper Event handlers
        private void MessageHelper_PackageNameReceived(object sender, PackageNameEventArgs e)
        {
            UpdatePackageName(e.PackageName);
        }

        private void MessageHelper_ProgressReceived(object sender, ProgressEventArgs e)
        {
            UpdateProgress(e.ProgressValue);
        }

        private void MessageHelper_ProgressTypeReceived(object sender, ProgressTypeEventArgs e)
        {
            UpdateProgressType(e.ProgressTypeEnum);
        }

        private void MessageHelper_DetailedMsiMessageReceived(object sender, DetailedMsiMessageEventArgs e)
        {
            UpdateDetailedMsiMessage(e.DetailedMessage);
        }

        private void MessageHelper_InstallCompletedReceived(object sender, InstallCompletedEventArgs e)
        {
            UpdateInstallCompleted(e.RequiresRestart);
        }
        #endregion

        #region Updates
        /// <summary>
        /// Only the configuration's ProgressResults is updated; no bound property changes.
        /// </summary>
        private void UpdateInstallCompleted(bool requiresRestart)
        {
            Config.ProgressResults.RequiresRestart = requiresRestart;
        }

        private void UpdateDetailedMsiMessage(string detailedMessage)
        {
            DetailedMessage = detailedMessage;
        }

        /// <summary>
        /// Every progress value is logged before the bar is updated.
        /// </summary>
        private void UpdateProgress(int progressValue)
        {
            Logger.AppendToLog("In Update Progress: " + progressValue.ToString());
            InstallValue = progressValue;

        }

        private void UpdatePackageName(string packageName)
        {
            CurrentPackage = packageName;
        }

        /// <summary>
        /// Never reset in the code shown, not even by InitializeViewModel, so a rollback stays
        /// sticky for the lifetime of this instance.
        /// </summary>
        private bool _reachedRollback;
        /// <summary>
        /// Maps each progress type to its localized action text. Example: INSTALL shows the
        /// installing text, and ROLLBACK shows the rolling-back text and sets the flag. A later
        /// INSTALL then returns early and leaves the rolling-back text in place.
        /// </summary>
        private void UpdateProgressType(ProgressTypeEnum progressTypeEnum)
        {
            // In some cases progress bar can update progress flags after Rollback so we have to consider it
            if (_reachedRollback) return;
            switch (progressTypeEnum)
            {
                case ProgressTypeEnum.UNREGISTERING:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UNREGISTERING");
                    break;
                case ProgressTypeEnum.INSTALL:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_INSTALLING");
                    break;
                case ProgressTypeEnum.UNINSTALL:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UNINSTALLING");
                    break;
                case ProgressTypeEnum.UPGRADE:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UPGRADING");
                    break;
                case ProgressTypeEnum.MODIFY:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_MODIFYING");
                    break;
                case ProgressTypeEnum.REPAIR:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_REPAIRING");
                    break;
                case ProgressTypeEnum.PATCH:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_PATCHING");
                    break;
                // Applying a patch reuses the installing text.
                case ProgressTypeEnum.APPLY_PATCH:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_INSTALLING");
                    break;
                case ProgressTypeEnum.ROLLBACK:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_ROLLINGBACK");
                    _reachedRollback = true;
                    break;
                case ProgressTypeEnum.DOWNLOAD:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_DOWNLOADING");
                    break;
                case ProgressTypeEnum.STAGING:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_STAGING");
                    break;
                case ProgressTypeEnum.REAPPLY_BASELINE:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_REACTIVATING_BASELINE");
                    break;
                case ProgressTypeEnum.REMOVING_UPDATE_PATCH:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_REMOVING_PATCH");
                    break;
                case ProgressTypeEnum.REAPPLY_UPDATE_PATCH:
                    ProgressType = ResourceHandler.GetStringResource("PROGRESS_VIEW_REAPPLYING_PATCH");
                    break;
                // Unmapped values blank the action text.
                default:
                    ProgressType = string.Empty;
                    break;
            }
        }
        #endregion
    }
}
