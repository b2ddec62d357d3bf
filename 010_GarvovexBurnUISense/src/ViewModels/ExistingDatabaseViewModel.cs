/*
 * Backs a setup page shown for an existing database, where the user enters that database's
 * password. The password, kept as a SecureString, is copied into the shared
 * ExistingDatabaseUIConfiguration on every change. Each change re-evaluates the Next button
 * through MessageHelper: Next stays enabled but not visible while the password is empty, unless
 * the configuration is a dump. A validation message already present in the configuration is shown
 * as error text with a red password border. The caps lock warning is refreshed at initialisation
 * and whenever either command runs.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using GalaSoft.MvvmLight.Command;
using System.Security;
using System.Windows.Media;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common.ViewModels;
using System.Windows;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Control = System.Windows.Forms.Control;
using Keys = System.Windows.Forms.Keys;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("ExistingDatabaseViewModel")]
    public class ExistingDatabaseViewModel : ButtonViewModel, IDataErrorInfo, ICapsLockWarning
    {
        #region Properties

        public ExistingDatabaseUIConfiguration Configuration => _configuration as ExistingDatabaseUIConfiguration;

        /// <summary>
        /// Any assignment, including the empty SecureString set at initialisation, overwrites
        /// Configuration.DatabasePassword.
        /// </summary>
        public SecureString Password
        {
            get => Get(() => Password);
            set
            {
                Set(() => Password, value);
                if (Configuration != null)
                {
                    Configuration.DatabasePassword = Password;
                }
                DisableEnableNextButton();
            }
        }

        /// <summary>
        /// Every indexer lookup resets this to empty, and nothing else sets it.
        /// </summary>
        public string Error { get; private set; }
        
        #region Texts

        public string DatabaseViewPasswordDescription
        {
            get => Get(() => DatabaseViewPasswordDescription);
            set => Set(() => DatabaseViewPasswordDescription, value);
        }

        public string DatabaseViewValidatePasswordDescription
        {
            get => Get(() => DatabaseViewValidatePasswordDescription);
            set => Set(() => DatabaseViewValidatePasswordDescription, value);
        }

        public string DatabaseViewTitleText
        {
            get => Get(() => DatabaseViewTitleText);
            set => Set(() => DatabaseViewTitleText, value);
        }

        public string DatabasePasswordTooltipHelpText
        {
            get => Get(() => DatabasePasswordTooltipHelpText);
            set => Set(() => DatabasePasswordTooltipHelpText, value);
        }

        public string DatabaseViewExistingDatabaseDetected
        {
            get => Get(() => DatabaseViewExistingDatabaseDetected);
            set => Set(() => DatabaseViewExistingDatabaseDetected, value);
        }

        public string DatabaseViewErrorText
        {
            get => Get(() => DatabaseViewErrorText);
            set => Set(() => DatabaseViewErrorText, value);
        }

        public Visibility ExistingDatabaseDetectedVisibility
        {
            get => Get(() => ExistingDatabaseDetectedVisibility);
            set => Set(() => ExistingDatabaseDetectedVisibility, value);
        }

        public Visibility ErrorVisibility
        {
            get => Get(() => ErrorVisibility);
            set => Set(() => ErrorVisibility, value);
        }

        #endregion

        #region Style

        public SolidColorBrush PasswordBoxBorderBrush
        {
            get => Get(() => PasswordBoxBorderBrush);
            set => Set(() => PasswordBoxBorderBrush, value);
        }

        #endregion

        public string ErrorText
        {
            get => Get(() => ErrorText);
            set => Set(() => ErrorText, value);
        }

        public Visibility CapsLockWarningVisibility
        {
            get => Get(() => CapsLockWarningVisibility);
            set => Set(() => CapsLockWarningVisibility, value);
        }

        public string CapsLockWarningText
        {
            get => Get(() => CapsLockWarningText);
            set => Set(() => CapsLockWarningText, value);
        }

        public RelayCommand GotFocusCommand { get; set; }
        public RelayCommand CapsLockCommand { get; set; }

        #endregion


        #region Constructors

        [ImportingConstructor]
        public ExistingDatabaseViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            // Both commands run the same refresh of the caps lock warning.
            GotFocusCommand = new RelayCommand(HandleCapsLock);

            CapsLockCommand = new RelayCommand(HandleCapsLock);


        }

        #endregion

        #region Overrides

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            DatabaseViewTitleText = ResourceHandler.GetStringResource("DATABASE_VIEW_TITLE");
            DatabaseViewValidatePasswordDescription = ResourceHandler.GetStringResource("DATABASE_VIEW_VALIDATE_PASSWORD_DESCRIPTION");
            // The tooltip format takes two arguments: the suite name and the repository database
            // service name.
            DatabasePasswordTooltipHelpText = string.Format(ResourceHandler.GetStringResource("DATABASE_VIEW_PASSWORD_TOOLTIP_HELP"), ResourceHandler.GetStringResource("SUITE_NAME"), ResourceHandler.GetStringResource("SERVICENAME_REPOSITORY_DATABASE"));
            DatabaseViewExistingDatabaseDetected = ResourceHandler.GetStringResource("DATABASE_VIEW_EXISTING_DATABASE_DETECTED");
            // A message left in the configuration by an earlier validation decides the error
            // styling below.
            DatabaseViewErrorText = Configuration.ValidationMessage;
            DatabaseViewPasswordDescription = ResourceHandler.GetStringResource("DATABASE_VIEW_EXISTING_PASSWORD_DESCRIPTION");
            CapsLockWarningText = ResourceHandler.GetStringResource("CAPS_LOCK_ON");

            if (string.IsNullOrEmpty(DatabaseViewErrorText))
            {
                // The border is grey when there is no message and red when there is one.
                PasswordBoxBorderBrush = new SolidColorBrush(Color.FromArgb(255, 112, 112, 112));
                ErrorVisibility = Visibility.Collapsed;
            }
            else
            {
                ErrorVisibility = Visibility.Visible;
                PasswordBoxBorderBrush = new SolidColorBrush(Color.FromArgb(255, 255, 000, 000));
            }

            ErrorVisibility = string.IsNullOrEmpty(DatabaseViewErrorText) ?  Visibility.Collapsed : Visibility.Visible;

            // Starts with an empty password each time the page is initialised. Through the setter,
            // this also clears the password in the configuration and hides Next unless IsDump is
            // set.
            Password = new SecureString();

            HandleCapsLock();
            DisableEnableNextButton();
        }

        #endregion

        #region Method

        private void HandleCapsLock()
        {
            // Reads the current toggle state of the Caps Lock key through Windows Forms rather
            // than a key event, so the result holds whenever it is called.
            CapsLockWarningVisibility = Control.IsKeyLocked(Keys.Capital) ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion Method

        #region Validate input

        /// <summary>
        /// Returns empty for every column, so WPF binding validation never flags a field here;
        /// errors appear only through DatabaseViewErrorText.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (Configuration == null)
                {
                    return Error;
                }

                return Error;
            }
        }
        #endregion

        private void DisableEnableNextButton()
        {
            if (Configuration == null)
            {
                return;
            }

            // A dump needs no password, so Next is shown even when the password is empty. This
            // branch raises the change on every call, while the other raises it only when the
            // state changes.
            if ((Password == null || Password.Length == 0) && !Configuration.IsDump)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.EnabledButNotVisible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else if (Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }
    }
}
