/*
 * A view model exported through MEF for a screen that offers two storage options: local storage
 * and shared persistence. InitializeViewModel hands the configuration to the base class and then
 * runs Init, which builds the commands, fills the texts and applies each option's visibility and
 * enabled state from the configuration. Either option, pressed by click or by Enter, logs the
 * choice, disables the navigation buttons and raises a navigate message carrying that option's
 * ButtonEnum. _keyboardFocusButton is shared between the two focus commands and the Enter command,
 * and it decides which option Enter presses.
 */
using System;
using System.ComponentModel.Composition;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.Logic;
using Garvovex.Burn.UI.Common.ViewModels;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("StorageModeViewModel")]
    public class StorageModeViewModel : ButtonViewModel
    {
        public RelayCommand LocalStorageCommand { get; set; }
        public RelayCommand SharedPersistenceCommand { get; set; }
        public RelayCommand LocalStorageKeyboardFocusCommand { get; set; }
        public RelayCommand SharedPersistenceKeyboardFocusCommand { get; set; }
        /// <summary>
        /// The "as" cast yields null when the base configuration is not a
        /// StorageModeUiConfiguration, and Init then stops once its commands are built.
        /// </summary>
        public StorageModeUiConfiguration Configuration => _configuration as StorageModeUiConfiguration;

        public bool LocalStorageEnabled
        {
            get { return Get(() => LocalStorageEnabled); }
            set { Set(() => LocalStorageEnabled, value); }
        }

        public bool SharedPersistenceEnabled
        {
            get { return Get(() => SharedPersistenceEnabled); }
            set { Set(() => SharedPersistenceEnabled, value); }
        }

        public Visibility LocalStorageVisibility
        {
            get { return Get(() => LocalStorageVisibility); }
            set { Set(() => LocalStorageVisibility, value); }
        }

        public Visibility SharedPersistenceInstallVisibility
        {
            get { return Get(() => SharedPersistenceInstallVisibility); }
            set { Set(() => SharedPersistenceInstallVisibility, value); }
        }

        public string CloseApplicationsText
        {
            get { return Get(() => CloseApplicationsText); }
            set { Set(() => CloseApplicationsText, value); }
        }

        public string LocalStorageActionButtonTitleText
        {
            get { return Get(() => LocalStorageActionButtonTitleText); }
            set { Set(() => LocalStorageActionButtonTitleText, value); }
        }

        public string SharedPersistenceActionButtonTitleText
        {
            get { return Get(() => SharedPersistenceActionButtonTitleText); }
            set { Set(() => SharedPersistenceActionButtonTitleText, value); }
        }

        public string LocalStorageActionButtonContentText
        {
            get { return Get(() => LocalStorageActionButtonContentText); }
            set { Set(() => LocalStorageActionButtonContentText, value); }
        }

        public string SharedPersistenceActionButtonContentText
        {
            get { return Get(() => SharedPersistenceActionButtonContentText); }
            set { Set(() => SharedPersistenceActionButtonContentText, value); }
        }

        /// <summary>
        /// Defaults to LocalStorage, so Enter pressed before either focus command has fired chooses
        /// local storage.
        /// </summary>
        private ButtonEnum _keyboardFocusButton = ButtonEnum.LocalStorage;
        private readonly INavigationManager _navigationManager;

        [ImportingConstructor]
        public StorageModeViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            _navigationManager = flowTools.NavigationManager;
        }

        private void Init()
        {
            // Both option commands funnel into ButtonPressed with their own ButtonEnum. Their
            // can-execute is always true, so blocking a disabled option rests on the
            // LocalStorageEnabled and SharedPersistenceEnabled flags set at the end of Init.
            LocalStorageCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.LocalStorage), () => true);
            SharedPersistenceCommand = new RelayCommand(() => ButtonPressed(ButtonEnum.SharedPersistence), () => true);

            LocalStorageKeyboardFocusCommand = new RelayCommand(() => _keyboardFocusButton = ButtonEnum.LocalStorage);
            SharedPersistenceKeyboardFocusCommand = new RelayCommand(() => _keyboardFocusButton = ButtonEnum.SharedPersistence);

            // Enter acts like a press of whichever option last took keyboard focus, unless that
            // option is configured as disabled, so the two focus commands must fire as focus moves
            // for Enter to match what the user sees.
            EnterKeyPressedCommand = new RelayCommand(() =>
            {
                // With no configuration, focusedVisibility is null, and null is not equal to
                // Disabled, so Enter still presses the focused option.
                VisibilityEnum? focusedVisibility = _keyboardFocusButton == ButtonEnum.LocalStorage
                    ? Configuration?.LocalStorageVisibility
                    : Configuration?.SharedPersistenceVisibility;
                if (focusedVisibility != VisibilityEnum.Disabled)
                    ButtonPressed(_keyboardFocusButton);
            });

            // The commands are already created at this point, so they exist even without a
            // configuration, but the texts and visibilities stay unset.
            if (Configuration == null)
            {
                return;
            }

            var newVersion = Configuration.ProductConfiguration.Version;
            var installedVersion = Configuration.ProductConfiguration.InstalledVersion;
            var productName = Configuration.ProductConfiguration.ProductName;
            var productNameWithPublicVersion = Configuration.ProductConfiguration.ProductNameWithPublicVersion;
            var resource = FlowTools.ResourceHandler;

            // For a patch, none of the five texts is assigned here, and only the visibility and
            // enabled state below are applied.
            if (!Configuration.IsPatch)
            {
                // A null or empty installed version selects the fresh-install wording. Any other
                // value selects the major-upgrade wording.
                if (string.IsNullOrEmpty(installedVersion))
                {
                    //Install
                    CloseApplicationsText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_EXPLANATION"), Configuration.ProductConfiguration.ProductName, newVersion);
                    // Every install string is formatted with the product name as {0} and the new
                    // version as {1}.
                    LocalStorageActionButtonTitleText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_LOCAL_STORAGE_TITLE"), productName, newVersion);
                    SharedPersistenceActionButtonTitleText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_SHARED_PERSISTENCE_STORAGE_TITLE"), productName, newVersion);
                    LocalStorageActionButtonContentText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_LOCAL_STORAGE_BUTTON_CONTENT"), productName, newVersion);
                    SharedPersistenceActionButtonContentText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_SHARED_PERSISTENCE_STORAGE_BUTTON_CONTENT"), productName, newVersion);
                }
                else
                {
                    //Major upgrade
                    CloseApplicationsText = string.Format(resource.GetStringResource("WELCOME_VIEW_MAJOR_UPGRADE_INFORMATION_TEXT"), productNameWithPublicVersion);
                    // The upgrade titles are used as stored, without formatting, while the upgrade
                    // button contents still take the product name and the new version.
                    LocalStorageActionButtonTitleText = resource.GetStringResource("STORAGE_MODE_VIEW_UPGRADE_LOCAL_STORAGE_TITLE");
                    SharedPersistenceActionButtonTitleText = resource.GetStringResource("STORAGE_MODE_VIEW_UPGRADE_SHARED_STORAGE_TITLE");
                    LocalStorageActionButtonContentText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_UPGRADE_LOCAL_STORAGE_BUTTON_CONTENT"), productName, newVersion);
                    SharedPersistenceActionButtonContentText = string.Format(resource.GetStringResource("STORAGE_MODE_VIEW_UPGRADE_SHARED_STORAGE_BUTTON_CONTENT"), productName, newVersion);
                }
            }

            // The enabled flags below are false only for Disabled. The WPF Visibility that each
            // enum value maps to is decided by VisibilityMapper.
            LocalStorageVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.LocalStorageVisibility);
            SharedPersistenceInstallVisibility = VisibilityMapper.GetVisibilityFromEnum(Configuration.SharedPersistenceVisibility);
            // These flags are separate from the visibilities above, so the option's visibility
            // comes from the mapper while the option cannot be pressed when it is Disabled.
            LocalStorageEnabled = Configuration.LocalStorageVisibility != VisibilityEnum.Disabled;
            SharedPersistenceEnabled = Configuration.SharedPersistenceVisibility != VisibilityEnum.Disabled;
        }

        private void ButtonPressed(ButtonEnum buttonEnum)
        {
            Logger.AppendToLog($"{buttonEnum} pressed.");
            // The navigation buttons are disabled before the navigate message is raised, and
            // nothing in this class enables them again.
            _navigationManager.DisableButtons();
            MessageHelper.RaiseNavigateTo(buttonEnum);
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // Init runs after the base call because Configuration reads the _configuration field
            // of the base class.
            base.InitializeViewModel(configuration);
            Init();
        }
    }
}
