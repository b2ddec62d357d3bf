/*
 * An exported MEF view model drives a welcome view that offers a quick action and a custom action.
 * InitializeViewModel runs the base setup and then Init, which builds the commands. Init also
 * picks the text set for a fresh install, an upgrade or a patch, and maps the configured
 * visibility of each button to its visibility and enabled state. Focus commands record which
 * button last had keyboard focus so that Enter can press it. A press logs the button, disables
 * navigation buttons, then asks the message helper to navigate for that button.
 */
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;
using System;
using System.ComponentModel.Composition;
using System.Windows;
using Action = System.Action;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("WelcomeViewModel")]
    public class WelcomeViewModel : ButtonViewModel
    {
        /// <summary>
        /// Taken from the flow tools at construction; it is used only to disable buttons when an
        /// action is pressed.
        /// </summary>
        private readonly INavigationManager _navigationManager;

        #region Properties

        public RelayCommand QuickInstallCommand { get; set; }
        public RelayCommand CustomInstallCommand { get; set; }
        public RelayCommand QuickKeyboardFocusCommand { get; set; }
        public RelayCommand CustomKeyboardFocusCommand { get; set; }
        public WelcomeUiConfig Configuration => _configuration as WelcomeUiConfig;

        public bool QuickInstallEnabled
        {
            get { return Get(() => QuickInstallEnabled); }
            set { Set(() => QuickInstallEnabled, value); }
        }

        public bool CustomInstallEnabled
        {
            get { return Get(() => CustomInstallEnabled); }
            set { Set(() => CustomInstallEnabled, value); }
        }

        public Visibility QuickInstallVisibility
        {
            get { return Get(() => QuickInstallVisibility); }
            set { Set(() => QuickInstallVisibility, value); }
        }

        public Visibility CustomInstallVisibility
        {
            get { return Get(() => CustomInstallVisibility); }
            set { Set(() => CustomInstallVisibility, value); }
        }

        public string TitleText
        {
            get { return Get(() => TitleText); }
            set { Set(() => TitleText, value); }
        }

        public string WelcomeText
        {
            get { return Get(() => WelcomeText); }
            set { Set(() => WelcomeText, value); }
        }

        public string CloseApplicationsText
        {
            get { return Get(() => CloseApplicationsText); }
            set { Set(() => CloseApplicationsText, value); }
        }

        public string QuickActionButtonTitleText
        {
            get { return Get(() => QuickActionButtonTitleText); }
            set { Set(() => QuickActionButtonTitleText, value); }
        }

        public string CustomActionButtonTitleText
        {
            get { return Get(() => CustomActionButtonTitleText); }

            set { Set(() => CustomActionButtonTitleText, value); }
        }

        public string QuickActionButtonContentText
        {
            get { return Get(() => QuickActionButtonContentText); }
            set { Set(() => QuickActionButtonContentText, value); }
        }

        public string CustomActionButtonContentText
        {
            get { return Get(() => CustomActionButtonContentText); }
            set { Set(() => CustomActionButtonContentText, value); }
        }

        /// <summary>
        /// Starts as Quick, so an Enter press before any focus command acts as a quick press.
        /// </summary>
        private ButtonEnum _keyboardFocusButton = ButtonEnum.Quick;

        #endregion

        [ImportingConstructor]
        public WelcomeViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            _navigationManager = flowTools.NavigationManager;
        }

        /// <summary>
        /// The commands are created before the Configuration null check, so they exist even when
        /// the configuration is missing and all texts stay unset.
        /// </summary>
        private void Init()
        {
            QuickInstallCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Quick));
            CustomInstallCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.Custom));
            // These only record which button has focus; nothing is pressed.
            QuickKeyboardFocusCommand = new RelayCommand(() => _keyboardFocusButton = ButtonEnum.Quick);
            CustomKeyboardFocusCommand = new RelayCommand(() => _keyboardFocusButton = ButtonEnum.Custom);
            // Enter acts like a press of whichever button keyboard focus last landed on, unless
            // that button is configured as disabled.
            EnterKeyPressedCommand = new RelayCommand(() =>
            {
                // With no configuration the ?. gives null, which is not Disabled, so Enter still
                // presses. If Custom has focus and CustomInstallVisibility is Disabled, Enter does
                // nothing.
                VisibilityEnum? focusedVisibility = _keyboardFocusButton == ButtonEnum.Quick
                    ? Configuration?.QuickInstallVisibility
                    : Configuration?.CustomInstallVisibility;
                if (focusedVisibility != VisibilityEnum.Disabled)
                    ButtonPressed(_keyboardFocusButton);
            });

            if (Configuration == null)
                return;

            // ProductConfig is read without a null check, so it must be present whenever
            // Configuration is.
            string productVersion = Configuration.ProductConfig.Version;
            string productVersionInstalled = Configuration.ProductConfig.InstalledVersion;
            string productName = Configuration.ProductConfig.ProductName;
            IResourceHandler resourceHandler = FlowTools.ResourceHandler;
            string productNameWithPublicVersion = Configuration.ProductConfig.ProductNameWithPublicVersion;

            TitleText = resourceHandler.GetStringResource("WELCOME_VIEW_START_TEXT");

                // Exactly one text set is chosen. When this is not a patch and no installed
                // version exists, the install set is used. When this is not a patch and a version
                // is installed, the upgrade set is used. When it is a patch, the patch set is
                // used.
                if (Configuration.IsPatch == false)
                {
                    if (string.IsNullOrEmpty(productVersionInstalled))
                    {
                        WelcomeText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_TITLE_INSTALL_TEXT"), Configuration.ProductConfig.ProductName);
                        CloseApplicationsText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_INSTALL_INFORMATION_TEXT"), productNameWithPublicVersion);
                        // Button titles and contents receive the product name as {0} and the new
                        // version as {1}.
                        QuickActionButtonTitleText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_QUICK_INSTALL_BUTTON_TITLE"), productName, productVersion);
                        CustomActionButtonTitleText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_CUSTOM_INSTALL_BUTTON_TITLE"), productName, productVersion);
                        QuickActionButtonContentText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_QUICK_INSTALL_BUTTON_CONTENT"), productName, productVersion);
                        CustomActionButtonContentText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_CUSTOM_INSTALL_BUTTON_CONTENT"), productName, productVersion);
                    }
                    else
                    {
                        WelcomeText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_TITLE_UPGRADE_TEXT"), productName);
                        CloseApplicationsText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_MAJOR_UPGRADE_INFORMATION_TEXT"), productNameWithPublicVersion);
                        // Upgrade titles take three arguments: the name, the installed version and
                        // the new version. For example, moving from 1.0 to 2.0 passes the name,
                        // "1.0" and "2.0", in that order.
                        QuickActionButtonTitleText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_QUICK_UPGRADE_BUTTON_TITLE"), productName, productVersionInstalled, productVersion);
                        CustomActionButtonTitleText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_CUSTOM_UPGRADE_BUTTON_TITLE"), productName, productVersionInstalled, productVersion);
                        QuickActionButtonContentText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_QUICK_UPGRADE_BUTTON_CONTENT"), productName, productVersion);
                        CustomActionButtonContentText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_CUSTOM_UPGRADE_BUTTON_CONTENT"), productName, productVersion);
                    }
                }
                else
                {
                    // The patch branch sets no custom button texts; only the quick button is
                    // described here.
                    WelcomeText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_TITLE_PATCH_TEXT"), productName);
                    // The patch information text receives the name, the installed version and the
                    // new version.
                    CloseApplicationsText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_PATCH_INFORMATION_TEXT"), productName, productVersionInstalled, productVersion);
                    QuickActionButtonTitleText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_PATCH_BUTTON_TITLE"), productName, productVersion);
                    QuickActionButtonContentText = string.Format(resourceHandler.GetStringResource("WELCOME_VIEW_PATCH_BUTTON_CONTENT"), productName, productVersion);
                }

            QuickInstallVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.QuickInstallVisibility);
            CustomInstallVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.CustomInstallVisibility);

            // Enabled state comes only from Disabled, the same rule the Enter command checks, so a
            // disabled button can still be visible.
            QuickInstallEnabled = Configuration.QuickInstallVisibility != VisibilityEnum.Disabled;
            CustomInstallEnabled = Configuration.CustomInstallVisibility != VisibilityEnum.Disabled;
        }

        private void ButtonPressed(ButtonEnum buttonEnum)
        {
            // Writes log entries such as "Quick pressed." or "Custom pressed.".
            Logger.AppendToLog($"{buttonEnum} pressed.");

            // Buttons are disabled before the navigation request is raised, so the view is locked
            // while the move is underway.
            _navigationManager.DisableButtons();
            MessageHelper.RaiseNavigateTo(buttonEnum);
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // The base call must come first, because Init reads Configuration, which depends on
            // the configuration stored by the base.
            base.InitializeViewModel(configuration);
            Init();
        }
    }
}
