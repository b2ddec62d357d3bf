/*
 * Drives the installer's main window buttons. Each page's button configuration becomes visibility
 * and enabled flags, the Next, Back, Apply, Cancel, Finish and Exit commands read those flags, and
 * presses or navigation requests become bookmark input for the flow manager. Input arrives through
 * MessageHelper events and the MVVM Light messenger, subscribed in the constructor; Dispose(true)
 * removes the messenger registration and the install, navigation, button-config and progress
 * handlers. Next and Apply also need the current page's permission, held in ChildAllowToProceed.
 * An install-completed notification first waits until the progress view reports it is ready, then
 * fills the progress page's results and either moves forward or runs the cancel bookmark.
 */
using System;
using System.Activities;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.EventArg;
using Garvovex.Burn.Common.Extensions;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.Flows;
using Garvovex.Burn.Common.Messaging;
using Garvovex.Burn.Common.Sense.ConfigDepricated;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    /// <summary>
    /// ProductImages starts with only the Default entry, so GetProductImage throws for any other
    /// product unless a subclass adds it.
    /// </summary>
    [Export("MainWindowViewModel")]
    public abstract class GenericMainWindowViewModel : ButtonViewModel
    {
        #region Events
        #endregion

        #region Properties and Fields

        /// <summary>
        /// Read once in the constructor from the bootstrapper's product configuration and never
        /// changed afterwards.
        /// </summary>
        protected readonly ProductEnum Product;

        protected readonly Dictionary<ProductEnum, ImageSource> ProductImages;
        
        /// <summary>
        /// Frame that hosts the pages, supplied through SetFrame. DisableButtons dereferences it,
        /// so SetFrame must run before any navigation.
        /// </summary>
        private Frame _mainFrame;

        /// <summary>
        /// A manual-reset event: once HandleProgressViewInitalized sets it, it stays set, so every
        /// later HandleInstallCompleted passes WaitOne at once.
        /// </summary>
        protected ManualResetEvent ProgressViewInitializedResetEvent;
        private readonly IFlowTools _flowTools;
        protected abstract void InitProductImage();
        public RelayCommand NextCommand { get; private set; }
        public RelayCommand BackCommand { get; private set; }
        public RelayCommand ApplyCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }
        public RelayCommand FinishCommand { get; private set; }
        public RelayCommand ExitCommand { get; private set; }
        public LicenseAgreementViewModel LicenseAgreementViewModel { get; set; }
        public WelcomeViewModel WelcomeViewModel { get; set; }
        public bool BackEnabled { get; private set; }

        public bool NextEnabled { get; private set; }
        public bool ApplyEnabled { get; set; }
        public bool ModifyEnabled { get; set; }
        public bool RepairEnabled { get; set; }
        public bool CancelEnabled { get; set; }
        public bool FinishEnabled { get; set; }
        /// <summary>
        /// Page-level permission that the Next and Apply predicates combine with the button flags.
        /// It is set to true by InitButtons and again whenever a new button configuration arrives.
        /// </summary>
        public bool ChildAllowToProceed { get; private set; }
        public RelayCommand<KeyEventArgs> KeyPressedOnPageCommand { get; set; }

        public string ApplyText
        {
            get => Get(() => ApplyText);
            set => Set(() => ApplyText, value);
        }

        public Visibility NextVisibility
        {
            get => Get(() => NextVisibility);
            set => Set(() => NextVisibility, value);
        }

        public Visibility BackVisibility
        {
            get => Get(() => BackVisibility);
            set => Set(() => BackVisibility, value);
        }

        public Visibility ApplyVisibility
        {
            get => Get(() => ApplyVisibility);
            set => Set(() => ApplyVisibility, value);
        }

        public Visibility ModifyVisibility
        {
            get => Get(() => ModifyVisibility);
            set => Set(() => ModifyVisibility, value);
        }

        public Visibility RepairVisibility
        {
            get => Get(() => RepairVisibility);
            set => Set(() => RepairVisibility, value);
        }

        public Visibility CancelVisibility
        {
            get => Get(() => CancelVisibility);
            set => Set(() => CancelVisibility, value);
        }

        public Visibility FinishVisibility
        {
            get => Get(() => FinishVisibility);
            set => Set(() => FinishVisibility, value);
        }

        public string BackText
        {
            get => Get(() => BackText);
            set => Set(() => BackText, value);
        }

        public string NextText
        {
            get => Get(() => NextText);
            set => Set(() => NextText, value);
        }

        public string CancelText
        {
            get => Get(() => CancelText);
            set => Set(() => CancelText, value);
        }

        public string FinishText
        {
            get => Get(() => FinishText);
            set => Set(() => FinishText, value);
        }

        public ImageSource ProductImage
        {
            get => Get(() => ProductImage);
            set => Set(() => ProductImage, value);
        }

        #endregion

        #region Private properties

        /// <summary>
        /// Read by the Exit command's CanExecute and changed only by the ToggleExitButton event.
        /// </summary>
        protected bool ExitEnabled = true;
        #endregion

        #region WorkFlow Methods
        /// <summary>
        /// Builds the image table and reads the product, registers the message handlers, collapses
        /// every button, and only then creates the commands. Exit closes through NavigationManager
        /// when one exists and otherwise does nothing.
        /// </summary>
        [ImportingConstructor]
        protected GenericMainWindowViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools,messageHelper)
        {
            ProductImages = new Dictionary<ProductEnum, ImageSource>()
            {
                { ProductEnum.Default, new BitmapImage(new Uri("Install_Images/Default-Install-logo.png", UriKind.Relative))},
            };
            this._flowTools = flowTools;
            Product = flowTools.BootstrapperApp.ProductConfig.Product;

           
            Messenger.Default.Register<AvailableToProceedMessage>(this, HandleAvailableToProceedMessage);

            ProgressViewInitializedResetEvent = new ManualResetEvent(false);
            MessageHelper.InstallCompletedReceived += HandleInstallCompleted;
            MessageHelper.NavigateToReceived += HandleNavigation;
            MessageHelper.ButtonConfigChangedReceived += HandleButtonConfigChanged;
            MessageHelper.ToggleExitButton += _messageHelper_ToggleExitButton;
            MessageHelper.ProgressViewInitializedEvent += HandleProgressViewInitalized;

            InitButtons();


            // Next runs only when the button configuration enables it and the page allows
            // proceeding. For example, NextEnabled true with a page that sent IsEnabled false
            // makes CanExecute false. Apply follows the same rule.
            NextCommand = new RelayCommand(NextPressed, () => NextEnabled && ChildAllowToProceed);
            BackCommand = new RelayCommand(BackPressed, () => BackEnabled);
            ApplyCommand = new RelayCommand(ApplyPressed, () => ApplyEnabled && ChildAllowToProceed);
            CancelCommand = new RelayCommand(CancelPressed, () => CancelEnabled);
            FinishCommand = new RelayCommand(FinishPressed, () => FinishEnabled);
            ExitCommand = new RelayCommand(() =>
            {
                _flowTools.NavigationManager?.Close();
            }, () => ExitEnabled);
        }

        /// <summary>
        /// Activities that are not an INavigationFlow are ignored. An exception from Execute sets
        /// the exit value to -1, logs the exception text and closes the window.
        /// </summary>
        public virtual void StartWorkflow(Activity activity)
        {
            INavigationFlow workflow = activity as INavigationFlow;

            if (workflow == null)
            {
                return;
            }

            try
            {
                workflow.Execute();
            }
            catch (Exception e)
            {
                _flowTools.BootstrapperApp.ExitValue = -1;
                _flowTools.BurnLogger.AppendToLog(e.ToString());
                _flowTools.NavigationManager.Close();
            }
        }

        /// <summary>
        /// Does nothing when no WorkflowManager is available.
        /// </summary>
        public void StopWorkflow()
        {
            _flowTools.WorkflowManager?.StopWorkflow();
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called for each new button configuration. Both Collapsed and Hidden map to
        /// Visibility.Collapsed, and every other value shows the button.
        /// </summary>
        protected override void OnButtonConfigArrived(ButtonConfig buttonConfig)
        {
            ChildAllowToProceed = true;

            NextVisibility = ButtonConfig.Next == VisibilityEnum.Collapsed
                            || ButtonConfig.Next == VisibilityEnum.Hidden
                            ? Visibility.Collapsed : Visibility.Visible; ;
            BackVisibility = ButtonConfig.Back == VisibilityEnum.Collapsed
                             || ButtonConfig.Back == VisibilityEnum.Hidden
                             ? Visibility.Collapsed : Visibility.Visible;
            ApplyVisibility = ButtonConfig.Apply == VisibilityEnum.Collapsed
                              || ButtonConfig.Apply == VisibilityEnum.Hidden
                              ? Visibility.Collapsed : Visibility.Visible;
            CancelVisibility = ButtonConfig.Cancel == VisibilityEnum.Collapsed
                               || ButtonConfig.Cancel == VisibilityEnum.Hidden
                               ? Visibility.Collapsed : Visibility.Visible;
            FinishVisibility = ButtonConfig.Finish == VisibilityEnum.Collapsed
                               || ButtonConfig.Finish == VisibilityEnum.Hidden
                               ? Visibility.Collapsed : Visibility.Visible;

            // Only Disabled turns a button off, so a Disabled button stays visible but cannot run.
            // For example, Next = Disabled gives NextVisibility Visible and NextEnabled false.
            BackEnabled = ButtonConfig.Back != VisibilityEnum.Disabled;
            NextEnabled = ButtonConfig.Next != VisibilityEnum.Disabled;
            ApplyEnabled = ButtonConfig.Apply != VisibilityEnum.Disabled;
            CancelEnabled = ButtonConfig.Cancel != VisibilityEnum.Disabled;
            FinishEnabled = ButtonConfig.Finish != VisibilityEnum.Disabled;

            ApplyText = ButtonConfig.ApplyText;

            // The enabled flags are plain properties, so each command must be told to re-query its
            // predicate before bound buttons update.
            NextCommand.RaiseCanExecuteChanged();
            BackCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();
            FinishCommand.RaiseCanExecuteChanged();
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The flags change here without a CanExecuteChanged notification. Disabling the frame goes
        /// through its Dispatcher when the caller is not on the UI thread, as can happen with
        /// install-completed events.
        /// </summary>
        protected void DisableButtons()
        {
            BackEnabled = false;
            NextEnabled = false;
            ApplyEnabled = false;
            CancelEnabled = false;
            FinishEnabled = false;

            if (_mainFrame.Dispatcher.CheckAccess())
            {
                _mainFrame.IsEnabled = false;
            }
            else
            {
                _mainFrame.Dispatcher.Invoke(
                    System.Windows.Threading.DispatcherPriority.Normal,
                    new Action(() => _mainFrame.IsEnabled = false));
            }
        }

        /// <summary>
        /// Shared end point for every button press, accepted navigation request and install
        /// completion. It logs, disables all buttons and the frame, then hands the action and a
        /// page configuration to the flow manager.
        /// </summary>
        protected virtual void InvokeNavigateBookmark(ButtonEnum buttonEnum, IUiConfig config = null)
        {
            Logger.AppendToLog($"Navigation to bookmark {buttonEnum} was initiated.");

            DisableButtons();

            // When no configuration is passed, or null is passed, the current page's configuration
            // is used. It stays null if there is no NavigationManager.
            InputMessage data = new InputMessage { Action = buttonEnum, Config = config ?? _flowTools.NavigationManager?.GetCurrentPageConfiguration() };

            _flowTools.FlowManager.RetrieveDialogOutput(data);
        }

        /// <summary>
        /// Unlike InvokeNavigateBookmark, this runs the cancel-handled bookmark directly on the
        /// workflow manager and leaves the buttons as they are.
        /// </summary>
        protected void InvokeCancelBookmark(IUiConfig config)
        {
            Logger.AppendToLog("Invoking cancel bookmark");
            _flowTools.WorkflowManager.RunBookmark(BookmarkConstants.CancelHandledBookmark, config);
        }

        /// <summary>
        /// Looks up the product in ProductImages and throws NotImplementedException when it has no
        /// entry.
        /// </summary>
        protected ImageSource GetProductImage(ProductEnum product)
        {
            ImageSource productImage;

            if (ProductImages.TryGetValue(product, out productImage))
            {
                return productImage;
            }

            throw new NotImplementedException();
        }

        #endregion

        #region Event Methods


        /// <summary>
        /// Stores the requested Exit state and re-queries ExitCommand so the bound button follows
        /// it.
        /// </summary>
        private void _messageHelper_ToggleExitButton(object sender, ToggleExitButtonEventArgs e)
        {
            ExitEnabled = e.Enabled;
            ExitCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Turns Next off and notifies before navigating, so the bound button disables at once and
        /// a second click cannot run the command again. The other Pressed handlers follow the same
        /// pattern.
        /// </summary>
        private void NextPressed()
        {
            NextEnabled = false;
            NextCommand.RaiseCanExecuteChanged();
            InvokeNavigateBookmark(ButtonEnum.Next);
        }

        private void BackPressed()
        {
            BackEnabled = false;
            BackCommand.RaiseCanExecuteChanged();
            InvokeNavigateBookmark(ButtonEnum.Back);
        }

        private void ApplyPressed()
        {
            ApplyEnabled = false;
            ApplyCommand.RaiseCanExecuteChanged();
            InvokeNavigateBookmark(ButtonEnum.Apply);
        }

        private void FinishPressed()
        {
            FinishEnabled = false;
            FinishCommand.RaiseCanExecuteChanged();
            InvokeNavigateBookmark(ButtonEnum.Finish);
        }

        /// <summary>
        /// Same as the other buttons, with an extra log line before navigating.
        /// </summary>
        private void CancelPressed()
        {
            CancelEnabled = false;
            CancelCommand.RaiseCanExecuteChanged();
            Logger.AppendToLog("The CancelButton was pressed.");
            InvokeNavigateBookmark(ButtonEnum.Cancel);
        }

        /// <summary>
        /// Forwards the configuration from the event to OnButtonConfigArrived.
        /// </summary>
        private void HandleButtonConfigChanged(object sender, ButtonConfigChangedEventArgs eventArgs)
        {
            OnButtonConfigArrived(eventArgs.ButtonConfig);
        }

        /// <summary>
        /// Navigation requested by other view models is honoured only when ButtonCanExecute allows
        /// the target button; otherwise the request is dropped silently.
        /// </summary>
        private void HandleNavigation(object sender, NavigateToEventArgs eventArgs)
        {
            if (ButtonCanExecute(eventArgs.NavigateTo))
            {
                InvokeNavigateBookmark(eventArgs.NavigateTo);
            }
        }

        #endregion
        /// <summary>
        /// Runs the base initialization first, then loads the four fixed button captions from
        /// string resources.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            BackText = ResourceHandler.GetStringResource("BACK_BUTTON");
            NextText = ResourceHandler.GetStringResource("NEXT_BUTTON");
            CancelText = ResourceHandler.GetStringResource("CANCEL_BUTTON");
            FinishText = ResourceHandler.GetStringResource("FINISH_BUTTON");
        }

        /// <summary>
        /// Back, Cancel, Next and Finish defer to their commands' current predicates. For example,
        /// a request for Next while the page disallows proceeding returns false.
        /// </summary>
        protected bool ButtonCanExecute(ButtonEnum navigateTo)
        {

            switch (navigateTo)
            {
                case ButtonEnum.Back:
                    return BackCommand.CanExecute(null);
                case ButtonEnum.Cancel:
                    return CancelCommand.CanExecute(null);
                case ButtonEnum.Next:
                    return NextCommand.CanExecute(null);
                case ButtonEnum.Finish:
                    return FinishCommand.CanExecute(null);
                // Apply is accepted regardless of ApplyEnabled or ChildAllowToProceed.
                case ButtonEnum.Apply:
                    return true;
                case ButtonEnum.Install:
                case ButtonEnum.Custom:
                case ButtonEnum.Exit:
                case ButtonEnum.Uninstall:
                case ButtonEnum.Modify:
                case ButtonEnum.Repair:
                case ButtonEnum.Proceed:
                    return true;
                // Any ButtonEnum value not listed above ends in an ArgumentException.
                default:
                    throw new ArgumentException("Invalid ButtonEnum.");
            }
        }

        /// <summary>
        /// Releases HandleInstallCompleted, which waits on this event.
        /// </summary>
        protected void HandleProgressViewInitalized(object sender, EventArgs eventArgs)
        {
            ProgressViewInitializedResetEvent.Set();
        }
        /// <summary>
        /// Blocks the raising thread until the progress view has initialized, so results are never
        /// written before that page exists.
        /// </summary>
        protected void HandleInstallCompleted(object sender, InstallCompletedEventArgs eventArgs)
        {
            ProgressViewInitializedResetEvent.WaitOne();

            ProgressUiConfig progressConfig = GetProgressConfiguration();
            // GetProgressConfiguration returns null when the current page is not a progress page.
            // In that case the results are skipped, and a null config passed to
            // InvokeNavigateBookmark falls back to the current page configuration.
            if (progressConfig != null)
            {
                progressConfig.ProgressResults.Result = eventArgs.Success;
                progressConfig.ProgressResults.FailingMsiName = eventArgs.FailingMsiName;
                progressConfig.ProgressResults.ErrorType = eventArgs.ErrorType;
                progressConfig.ProgressResults.ErrorMessage = eventArgs.DisplayMessage;
            }

            // A completion without rollback moves forward as if Next were pressed, while a
            // rollback runs the cancel-handled bookmark with the progress configuration.
            if (!eventArgs.Rollback)
            {
                InvokeNavigateBookmark(ButtonEnum.Next, progressConfig);
            }
            else
            {
                InvokeCancelBookmark(progressConfig);
            }
        }

        /// <summary>
        /// Returns null when there is no current configuration or it is not a ProgressUiConfig.
        /// </summary>
        protected virtual ProgressUiConfig GetProgressConfiguration()
        {
            return _flowTools.NavigationManager.GetCurrentPageConfiguration() as ProgressUiConfig;
        }

        /// <summary>
        /// Null messages are ignored. Otherwise the page's permission is stored and only Next and
        /// Apply re-query, since they are the only commands that read it.
        /// </summary>
        public void HandleAvailableToProceedMessage(AvailableToProceedMessage message)
        {
            if (message != null)
            {
                ChildAllowToProceed = message.IsEnabled;

                NextCommand.RaiseCanExecuteChanged();
                ApplyCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Every button starts collapsed and proceeding is allowed until the first button
        /// configuration arrives.
        /// </summary>
        private void InitButtons()
        {
            NextVisibility = Visibility.Collapsed;
            BackVisibility = Visibility.Collapsed;
            ApplyVisibility = Visibility.Collapsed;
            ModifyVisibility = Visibility.Collapsed;
            RepairVisibility = Visibility.Collapsed;
            CancelVisibility = Visibility.Collapsed;
            FinishVisibility = Visibility.Collapsed;
            ChildAllowToProceed = true;
        }

        /// <summary>
        /// Removes the registrations made in the constructor after the base dispose runs, and only
        /// when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                Messenger.Default.Unregister<AvailableToProceedMessage>(this, HandleAvailableToProceedMessage);

                MessageHelper.InstallCompletedReceived -= HandleInstallCompleted;
                MessageHelper.NavigateToReceived -= HandleNavigation;
                MessageHelper.ButtonConfigChangedReceived -= HandleButtonConfigChanged;
                MessageHelper.ProgressViewInitializedEvent -= HandleProgressViewInitalized;
            }
        }

        /// <summary>
        /// Must be called before any navigation, since DisableButtons uses this frame.
        /// </summary>
        public virtual void SetFrame(Frame mainFrame)
        {
            this._mainFrame = mainFrame;
        }
    }
}
