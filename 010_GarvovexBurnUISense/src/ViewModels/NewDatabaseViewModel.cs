/*
 * View model for a page where the user chooses and confirms a database password held in two
 * SecureString properties. Each password setter copies its value into the configuration and then
 * calls DisableEnableNextButton. That method checks emptiness, equality and forbidden characters
 * to disable or enable the shared Next button, and it rewrites the information message through
 * SetDatabaseViewInformationText. Message and error changes run through SetWarningVisibility and
 * SetInformationVisibility, which keep the three visibility flags consistent. InitializeViewModel
 * creates the validation manager that the forbidden-character check calls, so it must run before
 * non-empty passwords are set.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Media;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.Common.Managers;
using Garvovex.Burn.UI.Common.ViewModels;
using Forms = System.Windows.Forms;
using Keys = System.Windows.Forms.Keys;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// MEF exports this view model under a string contract name; the importing constructor below
    /// receives its dependencies.
    /// </summary>
    [Export("NewDatabaseViewModel")]
    public class NewDatabaseViewModel : ButtonViewModel, ICapsLockWarning
    {
        /// <summary>
        /// Stays null until InitializeViewModel assigns it, and GetForbiddenCharactersMessage
        /// dereferences it for any non-null password.
        /// </summary>
        private IValidationManager _validationManager;

        /// <summary>
        /// Null whenever the base configuration is missing or is not a NewDatabaseUIConfiguration,
        /// which is why most methods test it before use.
        /// </summary>
        public NewDatabaseUIConfiguration Configuration
        {
            get
            {
                return _configuration as NewDatabaseUIConfiguration;
            }
        }

        public SecureString Password 
        { 
            get => Get(() => Password);
            // The configuration receives the same SecureString reference, not a copy; the button
            // and message are recomputed before the warning flag is derived from the new message.
            set 
            {
                Set(() => Password, value);
                if (Configuration != null)
                {
                    Configuration.DatabasePassword = Password;
                }
                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public SecureString PasswordVerification 
        { 
            get => Get(() => PasswordVerification); 
            set 
            {
                Set(() => PasswordVerification, value);

                if (Configuration != null)
                {
                    Configuration.PasswordVerification = PasswordVerification;
                }
                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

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

        public string DatabaseViewInformationText
        {
            get => Get(() => DatabaseViewInformationText);
            set => Set(() => DatabaseViewInformationText, value);
        }
        
        public Visibility ErrorVisibility
        { 
            get => Get(() => ErrorVisibility);
            // Changing the error flag re-derives the warning flag, and through the
            // WarningVisibility setter also the information flag.
            set
            {
                Set(() => ErrorVisibility, value);
                SetWarningVisibility();
            }
        }          

        public Visibility WarningVisibility
        {
            get => Get(() => WarningVisibility);
            set 
            {
                Set(() => WarningVisibility, value);
                SetInformationVisibility();
            }
        }

        private void SetInformationVisibility()
        {
            // The information area shows when either the error or the warning is visible, e.g.
            // error Collapsed and warning Visible gives Visible.
            InformationVisibility = ErrorVisibility == Visibility.Visible || WarningVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility InformationVisibility
        {
            get => Get(() => InformationVisibility);
            set => Set(() => InformationVisibility, value);
        }

        public SolidColorBrush BorderColor
        {
            get => Get(() => BorderColor);
            set => Set(() => BorderColor, value);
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
        public RelayCommand GotFocusCommand { get; set;}

        public RelayCommand CapsLockCommand { get; set;}
        public RelayCommand ThisCommand { get; set; }
        public RelayCommand WritePasswordCommand { get; set; }

        [ImportingConstructor]
        public NewDatabaseViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            // Focus and the caps lock key both re-read the current keyboard state, so the warning
            // follows the key while the field is focused.
            GotFocusCommand = new RelayCommand(HandleCapsLock);
            CapsLockCommand = new RelayCommand(HandleCapsLock);
            WritePasswordCommand = new RelayCommand(WritePasswords);
        }

        /// <summary>
        /// Replacing both passwords with new empty strings goes through the setters, which disable
        /// Next and restore the empty-password message.
        /// </summary>
        private void WritePasswords()
        {
            if (Configuration == null)
            {
                return;
            }
            Password = new SecureString();
            PasswordVerification = new SecureString();
        }

        /// <summary>
        /// Messages are chosen in priority order: forbidden characters first, then the caller's
        /// text, then a configuration validation message when both fields are empty, then a cleared
        /// message once a password is typed, else the default warning. Red marks a problem and grey
        /// is neutral.
        /// </summary>
        private void SetDatabaseViewInformationText(string text = "")
        {
            // Reset first so only the validation-message branch below leaves the error visible.
            ErrorVisibility = Visibility.Collapsed;
            var securePasswordForbiddenCharMessage = GetPasswordForbiddenCharactersMessage();

            if (!string.IsNullOrEmpty(securePasswordForbiddenCharMessage))
            {
                DatabaseViewInformationText = securePasswordForbiddenCharMessage;
                BorderColor = GetSolidColorBrush("#E64E4E");
            }
            else if (!string.IsNullOrEmpty(text))
            {
                DatabaseViewInformationText = text;
                // A caller's text with both fields empty is just a prompt and keeps the grey
                // border; with input present, such as a mismatch, it turns red.
                BorderColor = PasswordsAreEmpty() ? GetSolidColorBrush("#CCCCCC") : GetSolidColorBrush("#E64E4E");
            }
            else if (Configuration != null && !string.IsNullOrEmpty(Configuration.ValidationMessage) && Password.Length == 0 && PasswordVerification.Length == 0)
            {
                ErrorVisibility = Visibility.Visible;
                DatabaseViewInformationText = Configuration.ValidationMessage;
                BorderColor = GetSolidColorBrush("#E64E4E");
            }
            else if (Password.Length > 0)
            {
                DatabaseViewInformationText = string.Empty;
                BorderColor = GetSolidColorBrush("#CCCCCC");
            }
            else
            {
                DatabaseViewInformationText = ResourceHandler.GetStringResource("DATABASE_VIEW_WARNING_PASSWORD");
                BorderColor = GetSolidColorBrush("#CCCCCC");
            }
            SetWarningVisibility();
        }

        /// <summary>
        /// Both fields are checked, and the first field's message wins when both contain forbidden
        /// characters.
        /// </summary>
        private string GetPasswordForbiddenCharactersMessage()
        {
            var securePasswordForbiddenCharMessage = GetForbiddenCharactersMessage(Password);
            var securePasswordVerificationForbiddenCharMessage = GetForbiddenCharactersMessage(PasswordVerification);

            if (!string.IsNullOrEmpty(securePasswordForbiddenCharMessage)){
                return securePasswordForbiddenCharMessage;
            }

            return securePasswordVerificationForbiddenCharMessage;
        }

        private string GetForbiddenCharactersMessage(SecureString password)
        {
            if (password == null)
            {
                return string.Empty;
            }

            // A null result is turned into an empty string so callers can test with
            // string.IsNullOrEmpty alone.
            return _validationManager.ValidateDatabasePasswordIllegalCharacters(ForbiddenCharacterConstants.CharactersToExclude, password) ?? string.Empty;
        }

        private static SolidColorBrush GetSolidColorBrush(string hexValue)
        {
            // BrushConverter parses the "#RRGGBB" string, and a new brush is created on every
            // call.
            return (SolidColorBrush)new BrushConverter().ConvertFrom(hexValue);
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            // Created here rather than in the constructor and passed the resource handler and the
            // flow tools' system dependency manager.
            _validationManager = new ValidationManager(ResourceHandler, null, FlowTools.SystemDependencyManager);
            DatabaseViewTitleText = ResourceHandler.GetStringResource("DATABASE_VIEW_TITLE");
            DatabaseViewPasswordDescription = ResourceHandler.GetStringResource("DATABASE_VIEW_PASSWORD_DESCRIPTION");
            DatabaseViewValidatePasswordDescription = ResourceHandler.GetStringResource("DATABASE_VIEW_VALIDATE_PASSWORD_DESCRIPTION");
            // The help format string is filled with the suite name and the repository database
            // service name.
            DatabasePasswordTooltipHelpText = string.Format(ResourceHandler.GetStringResource("DATABASE_VIEW_PASSWORD_TOOLTIP_HELP"), 
                                                            ResourceHandler.GetStringResource("SUITE_NAME"), 
                                                            ResourceHandler.GetStringResource("SERVICENAME_REPOSITORY_DATABASE"));

            // These assignments already run the setter logic; the explicit calls after them
            // re-evaluate the message, the button and caps lock once the text resources are in
            // place.
            Password = new SecureString();
            PasswordVerification = new SecureString();
            SetDatabaseViewInformationText("");
            DisableEnableNextButton();
            HandleCapsLock();
        }

        private void HandleCapsLock()
        {
            // The warning shows only when caps lock is on and a resource handler exists to supply
            // its text; otherwise the warning text is cleared.
            if (Forms.Control.IsKeyLocked(Keys.CapsLock) && Configuration != null && Configuration.ResourceHandler != null)
            {
                CapsLockWarningVisibility = Visibility.Visible;
                CapsLockWarningText = Configuration.ResourceHandler.GetStringResource("CAPS_LOCK_ON");
            }
            else
            {
                CapsLockWarningVisibility = Visibility.Collapsed;
                CapsLockWarningText = string.Empty;
            }
        }

        private void SetWarningVisibility()
        {
            // An error takes the place of the warning, and an empty message leaves nothing to warn
            // about.
            if (ErrorVisibility == Visibility.Visible || string.IsNullOrEmpty(DatabaseViewInformationText))
            {
                WarningVisibility = Visibility.Collapsed;
                return;
            }
            WarningVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Compares the two secure passwords by decrypting them into unmanaged Unicode buffers and
        /// then into managed strings. Any null input, differing length or exception yields false.
        /// </summary>
        private bool PasswordsAreEqual()
        {
            IntPtr passwordPointer = IntPtr.Zero;
            IntPtr verificationPointer = IntPtr.Zero;
            try
            {
                if (Password == null || PasswordVerification == null)
                {
                    return false;
                }

                // Comparing lengths first avoids decrypting strings that cannot match, e.g. 3
                // characters against 4.
                if (Password.Length != PasswordVerification.Length) 
                {
                    return false;
                }

                passwordPointer = Marshal.SecureStringToGlobalAllocUnicode(Password);
                verificationPointer = Marshal.SecureStringToGlobalAllocUnicode(PasswordVerification);

                string firstString = Marshal.PtrToStringUni(passwordPointer);
                string secondString = Marshal.PtrToStringUni(verificationPointer);

                if (firstString == null || secondString == null)
                {
                    return false;
                } 

                // string.Equals compares ordinally and is case-sensitive, so "Abc" and "abc" are
                // not equal.
                if (Marshal.PtrToStringUni(passwordPointer).Equals(Marshal.PtrToStringUni(verificationPointer)))
                {
                    return true;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The unmanaged buffers are zeroed and freed here after the comparison, whatever
                // its result.
                Marshal.ZeroFreeGlobalAllocUnicode(passwordPointer);
                Marshal.ZeroFreeGlobalAllocUnicode(verificationPointer);
            }  
        }

        /// <summary>
        /// Decides the Next button state from the two passwords. It disables the button while both
        /// are empty, while they differ or while either holds forbidden characters, and enables it
        /// otherwise. A change in state is announced through the message helper.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if (Configuration == null)
            {
                return;
            }

            // One field filled and the other empty does not count as empty; it reaches the
            // equality check, fails on length and shows the mismatch message.
            if (PasswordsAreEmpty())
            {
                SetDatabaseViewInformationText(ResourceHandler.GetStringResource("DATABASE_VIEW_WARNING_PASSWORD"));
                DisableNextButton();
                return;
            }

            bool equal = PasswordsAreEqual();
            if (Password == null || PasswordVerification == null || !equal)
            {
                SetDatabaseViewInformationText(ResourceHandler.GetStringResource("NEW_PASSWORD_POSTGRE_MISSMATCHING_PASSWORD"));
                DisableNextButton();
                return;
            }

            // On this path the button is disabled but the message is not rewritten here; the
            // forbidden-character text comes from SetDatabaseViewInformationText, which checks it
            // first.
            if (Password != null && PasswordVerification != null && !string.IsNullOrEmpty(GetPasswordForbiddenCharactersMessage()))
            {
                DisableNextButton();
                return;
            }

            // When Next is already visible, returning here leaves the current message and skips
            // raising a duplicate change event.
            if (Configuration.ButtonConfiguration.Next == VisibilityEnum.VISIBLE)
            {
                return;
            }

            Configuration.ButtonConfiguration.Next = VisibilityEnum.VISIBLE;
            // Clears the mismatch or empty-password prompt now that the passwords are valid.
            SetDatabaseViewInformationText("");
            MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
        }

        /// <summary>
        /// True only when both fields are null or zero length.
        /// </summary>
        public bool PasswordsAreEmpty()
        {
            bool passwordIsEmpty = Password == null || Password.Length == 0;
            bool passwordVerificationIsEmpty = PasswordVerification == null || PasswordVerification.Length == 0;

            return passwordIsEmpty && passwordVerificationIsEmpty;
        }

        private void DisableNextButton()
        {
            // Raises the change event only on a real transition, so repeated keystrokes while
            // invalid do not notify again.
            if (Configuration.ButtonConfiguration.Next == VisibilityEnum.DISABLED)
            {
                return;
            }

            Configuration.ButtonConfiguration.Next = VisibilityEnum.DISABLED;
            MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
        }
    }
}
