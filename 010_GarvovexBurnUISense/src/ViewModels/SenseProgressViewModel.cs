/*
 * Drives the installer's progress screen by turning MessageHelper events into bound properties:
 * progress value, package name, action label and detailed message. The install-completed event
 * instead writes into Config.ProgressResults. The constructor attaches five handlers, and
 * InitializeViewModel must run afterwards: it calls the base initializer so Config resolves, sets
 * the starting labels, fills and starts a three-slide image carousel, and raises the
 * progress-view-initialized message last. Dispose detaches the same handlers and disposes the
 * carousel.
 */
using System;
using System.ComponentModel.Composition;
using GalaSoft.MvvmLight.Ioc;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.ConfigDepricated;
using Garvovex.Burn.UI.Common.ViewModels;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("ProgressViewModel")]
    public class SenseProgressViewModel : ButtonViewModel
    {
        /// <summary>
        /// Casts the base _configuration with as, so it is null when no configuration is set or it
        /// is not a ProgressUiConfig; every member here that dereferences Config would then throw
        /// NullReferenceException.
        /// </summary>
        public ProgressUiConfig Config
        {
            get { return _configuration as ProgressUiConfig; }
        }

        /// <summary>
        /// Holds the value from each ProgressReceived event unchanged; no range check or clamping
        /// is applied here.
        /// </summary>
        public int InstallValue
        {
            get { return Get(() => InstallValue); }
            set { Set(() => InstallValue, value); }
        }

        public string CurrentPackage
        {
            get { return Get(() => CurrentPackage); }
            set { Set(() => CurrentPackage, value); }
        }

        public string ProgressType
        {
            get { return Get(() => ProgressType); }
            set { Set(() => ProgressType, value); }
        }

        public string DetailedMessage
        {
            get { return Get(() => DetailedMessage); }
            set { Set(() => DetailedMessage, value); }
        }

        public string Title
        {
            get { return Get(() => Title); }
            set { Set(() => Title, value); }
        }

        /// <summary>
        /// The setter also writes through to Config.ProgressResults, so the choice is kept in the
        /// configuration object, not only in this view model; it needs Config to be available,
        /// which is why InitializeViewModel sets it only after the base initializer.
        /// </summary>
        public bool CloseSetupOnSuccess
        {
            get { return Get(() => CloseSetupOnSuccess); }
            set { Set(() => CloseSetupOnSuccess, value); Config.ProgressResults.CloseSetupOnSuccess = value; }
        }

        public string CloseSetupOnSuccessText
        {
            get { return Get(() => CloseSetupOnSuccessText); }
            set { Set(() => CloseSetupOnSuccessText, value); }
        }

        /// <summary>
        /// MEF supplies both dependencies; handlers are attached here, before InitializeViewModel,
        /// so events arriving between construction and initialization already reach this instance.
        /// </summary>
        [ImportingConstructor]
        public SenseProgressViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            InstallValue = 0;
            CurrentPackage = "";

            MessageHelper.ProgressTypeReceived += MessageHelper_ProgressTypeReceived;
            MessageHelper.ProgressReceived += MessageHelper_ProgressReceived;
            MessageHelper.PackageNameReceived += MessageHelper_PackageNameReceived;
            MessageHelper.DetailedMsiMessageReceived += MessageHelper_DetailedMsiMessageReceived;
            MessageHelper.InstallCompletedReceived += MessageHelper_InstallCompletedReceived;

            // The carousel is created with a 15-second interval but gets its slides and is started
            // only in InitializeViewModel.
            ImageCarouselViewModel = new ImageCarouselViewModel(flowTools, messageHelper)
            {
                Interval = TimeSpan.FromSeconds(15),
            };
        }

        public override void InitializeViewModel(Garvovex.Burn.Common.Config.IUiConfig configuration)
        {
            // Base initialization comes first because every line below reads Config or resources.
            base.InitializeViewModel(configuration);
            Title = Config.Title;
            // Starting label is the staging text; UpdateProgressType replaces it as progress-type
            // events arrive.
            ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_STAGING");
            CloseSetupOnSuccessText = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_CLOSE_SETUP_ON_SUCCESS");
            // Slides are added before Start so the carousel begins with all three; a second
            // InitializeViewModel call would append three more, since BuildImageCarouselItems
            // never clears the list.
            BuildImageCarouselItems();
            ImageCarouselViewModel.Start();
            DetailedMessage = "";
            // Goes through the setter, so Config.ProgressResults.CloseSetupOnSuccess is reset to
            // false as well.
            CloseSetupOnSuccess = false;
            // Raised last so listeners see a fully initialized view model.
            MessageHelper.RaiseProgressViewInitialized();
        }

        private void BuildImageCarouselItems()
        {
            // Runs for i = 1, 2, 3, and each slide's resource keys and image name carry that
            // number, e.g. PROGRESS_VIEW_SLIDE2_TITLE and Progress-Slide-2.png.
            for (int i = 1; i < 4; i++)
            {
                // new Uri throws UriFormatException if a PROGRESS_VIEW_SLIDEn_LINK resource is not
                // an absolute URI; the image is loaded by pack URI from the Garvovex.Burn.UI.Sense
                // assembly.
                var item = new ImageCarouselItemViewModel(FlowTools)
                {
                    Title = FlowTools.ResourceHandler.GetStringResource(string.Format("PROGRESS_VIEW_SLIDE{0}_TITLE", i)),
                    Description = FlowTools.ResourceHandler.GetStringResource(string.Format("PROGRESS_VIEW_SLIDE{0}_DESCRIPTION", i)),
                    LinkTitle = FlowTools.ResourceHandler.GetStringResource(string.Format("PROGRESS_VIEW_SLIDE{0}_BUTTON_TITLE", i)),
                    LinkUri = new Uri(FlowTools.ResourceHandler.GetStringResource(string.Format("PROGRESS_VIEW_SLIDE{0}_LINK", i))),
                    Image = new System.Windows.Media.Imaging.BitmapImage(new Uri(string.Format("pack://application:,,,/Garvovex.Burn.UI.Sense;component/Install_Images/Progress-Slide-{0}.png", i)))
                };
                ImageCarouselViewModel.ImageItems.Add(item);
            }
        }

        public ImageCarouselViewModel ImageCarouselViewModel
        {
            get { return Get(() => ImageCarouselViewModel); }
            set { Set(() => ImageCarouselViewModel, value); }
        }

        /// <summary>
        /// Work happens only when disposing is true: it detaches the five handlers added in the
        /// constructor, so MessageHelper no longer references this instance, then disposes the
        /// carousel.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposing) return;
            MessageHelper.ProgressTypeReceived -= MessageHelper_ProgressTypeReceived;
            MessageHelper.ProgressReceived -= MessageHelper_ProgressReceived;
            MessageHelper.PackageNameReceived -= MessageHelper_PackageNameReceived;
            MessageHelper.DetailedMsiMessageReceived -= MessageHelper_DetailedMsiMessageReceived;
            MessageHelper.InstallCompletedReceived -= MessageHelper_InstallCompletedReceived;
            ImageCarouselViewModel.Dispose();
        }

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

        private void UpdateInstallCompleted(bool requiresRestart)
        {
            Config.ProgressResults.RequiresRestart = requiresRestart;
        }

        private void UpdateDetailedMsiMessage(string detailedMessage)
        {
            DetailedMessage = detailedMessage;
        }

        /// <summary>
        /// Every value is logged before it is stored, so the log records the whole sequence of
        /// updates.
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
        /// Latch set by a Rollback type; nothing resets it for the life of this instance.
        /// </summary>
        private bool _reachedRollback = false;
        private void UpdateProgressType(ProgressTypeEnum progressTypeEnum)
        {
            // After rollback every later progress type is ignored, so the label stays on the
            // rolling-back text; because this check precedes the switch, even an unhandled value
            // no longer throws.
            if (_reachedRollback)
                return;
            switch (progressTypeEnum)
            {
                case ProgressTypeEnum.Unregistering:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UNREGISTERING");
                    break;

                case ProgressTypeEnum.Install:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_INSTALLING");
                    break;

                case ProgressTypeEnum.Uninstall:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UNINSTALLING");
                    break;

                case ProgressTypeEnum.Upgrade:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_UPGRADING");
                    break;

                case ProgressTypeEnum.Modifying:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_MODIFYING");
                    break;

                case ProgressTypeEnum.Repair:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_REPAIRING");
                    break;

                case ProgressTypeEnum.Patch:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_PATCHING");
                    break;

                // Registering shows the same installing text as Install.
                case ProgressTypeEnum.Registering:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_INSTALLING");
                    break;

                case ProgressTypeEnum.Rollback:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_ROLLINGBACK");
                    _reachedRollback = true;
                    break;

                case ProgressTypeEnum.Downloading:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_DOWNLOADING");
                    break;
                // Staging reuses the key InitializeViewModel sets as the starting label.
                case ProgressTypeEnum.Staging:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_STAGING");
                    break;
                case ProgressTypeEnum.ReapplyingBaseline:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_REACTIVATING_BASELINE");
                    break;
                case ProgressTypeEnum.RemovingPatch:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_ACTIONTEXT_REMOVING_PATCH");
                    break;
                case ProgressTypeEnum.ReapplyingPatches:
                    ProgressType = FlowTools.ResourceHandler.GetStringResource("PROGRESS_VIEW_REAPPLYING_PATCH");
                    break;

                // Any value not handled above throws instead of leaving the label unchanged.
                default:
                    throw new ArgumentOutOfRangeException("progressTypeEnum");
            }
        }
    }
}
