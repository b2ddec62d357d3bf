/*
 * Backs a page that collects two password pairs, one for a writer and one for a reader, and turns
 * the Next button on or off from them. Each password setter copies its value into the page
 * configuration and then reruns DisableEnableNextButton. That method checks both pairs through
 * TestPassword, picks a border brush for each pair, chooses one message for
 * DatabaseViewInformationText and sets Next to Active or Inactive. The ErrorVisibility and
 * WarningVisibility setters recompute the visibility flags that depend on them.
 * InitializeViewModel loads the managers and texts that validation and display depend on.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using System.Security;
using System.Timers;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Microsoft.Win32.SafeHandles;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common;
using Garvovex.Burn.UI.Common.ViewModels;
using static System.Runtime.InteropServices.Marshal;
using MessageBox = System.Windows.MessageBox;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    [Export("NewLoggingDbViewModel")]
    public class NewLoggingDbViewModel: ButtonViewModel,ICapsLockWarning
    {
        /// <summary>
        /// Assigned from FlowTools in InitializeViewModel; GetForbiddenCharactersMessage calls it
        /// on every revalidation, so validation needs initialization to have run.
        /// </summary>
        private IValidationManager _validationManager;
        private IResourceHandler _resourceHandler = null!;
        /// <summary>
        /// Null when the supplied configuration is of another type; DisableEnableNextButton and
        /// TestPassword then return early and leave the Next button as it is.
        /// </summary>
        public NewLoggingDatabaseUIConfiguration? Configuration => _configuration as NewLoggingDatabaseUIConfiguration;
        public string NewLoggingDatabaseViewTitleText { get; set; } = null!;
        public string LoggingDbExplanationText { get; set; } = null!;
        public string QLogsWriterPasswordDescription { get; set; } = null!;
        public string QLogsWriterPasswordTooltipHelpText { get; set; } = null!;
        public string QLogsWriterValidatePasswordDescription { get; set; } = null!;
        public string QLogsReaderPasswordDescription { get; set; } = null!;
        public string QLogsReaderPasswordTooltipHelpText { get; set; } = null!;
        public string QLogsReaderValidatePasswordDescription { get; set; } = null!;
        public string ConfigureLoggingText { get; set; } = null!;
        public string DbListenerWarningTitle { get; set; } = null!;
        public string DbListenerWarningText { get; set; } = null!;
        public string DbListenerWarningTooltipText { get; set; } = null!;

        /// <summary>
        /// All four password setters follow the same order: store the value, mirror it into
        /// Configuration when present, revalidate both pairs, then refresh the warning flag, so the
        /// configuration already holds the new value when validation runs.
        /// </summary>
        public SecureString QLogsWriterPassword
        {
            get => Get(() => QLogsWriterPassword);
            set
            {
                Set(() => QLogsWriterPassword, value);
                if (Configuration != null)
                    Configuration.QLogsWriterPassword = QLogsWriterPassword;

                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public SecureString QLogsWriterPasswordVerification
        {
            get => Get(() => QLogsWriterPasswordVerification);
            set
            {
                Set(() => QLogsWriterPasswordVerification, value);
                if (Configuration != null)
                    Configuration.QLogsWriterPasswordVerification = QLogsWriterPasswordVerification;

                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public SecureString QLogsReaderPassword
        {
            get => Get(() => QLogsReaderPassword);
            set
            {
                Set(() => QLogsReaderPassword, value);
                if (Configuration != null)
                    Configuration.QLogsReaderPassword = QLogsReaderPassword;

                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public SecureString QLogsReaderPasswordVerification
        {
            get => Get(() => QLogsReaderPasswordVerification);
            set
            {
                Set(() => QLogsReaderPasswordVerification, value);
                if (Configuration != null)
                    Configuration.QLogsReaderPasswordVerification = QLogsReaderPasswordVerification;

                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        /// <summary>
        /// Changing this re-derives WarningVisibility, and its setter in turn re-derives
        /// InformationVisibility.
        /// </summary>
        public Visibility ErrorVisibility
        {
            get => Get(() => ErrorVisibility);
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

        /// <summary>
        /// The information area shows when either an error or a warning is visible; for example
        /// Error Collapsed and Warning Visible gives Visible, and both Collapsed gives Collapsed.
        /// </summary>
        private void SetInformationVisibility()
        {
            InformationVisibility = ErrorVisibility == Visibility.Visible || WarningVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility InformationVisibility
        {
            get => Get(() => InformationVisibility);
            set => Set(() => InformationVisibility, value);
        }

        public Visibility DbListenerWarningVisibility
        {
            get => Get(() => DbListenerWarningVisibility);
            set => Set(() => DbListenerWarningVisibility, value);
        }

        public SolidColorBrush WriterBorderColor
        {
            get => Get(() => WriterBorderColor);
            set => Set(() => WriterBorderColor, value);
        }

        public SolidColorBrush ReaderBorderColor
        {
            get => Get(() => ReaderBorderColor);
            set => Set(() => ReaderBorderColor, value);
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

        public string DatabaseViewInformationText
        {
            get => Get(() => DatabaseViewInformationText);
            set => Set(() => DatabaseViewInformationText, value);
        }

        public RelayCommand GotFocusCommand { get; set; }

        public RelayCommand CapsLockCommand { get; set; }
        public RelayCommand ThisCommand { get; set; }

        /// <summary>
        /// Parses a hex colour string with WPF's BrushConverter; the cast relies on the converter
        /// returning a SolidColorBrush for a plain colour value.
        /// </summary>
        private static SolidColorBrush GetSolidColorBrush(string hexValue)
        {
            return (SolidColorBrush)new BrushConverter().ConvertFrom(hexValue)!;
        }

        /// <summary>
        /// Called by both GotFocusCommand and CapsLockCommand and once at initialization; it reads
        /// the live Caps Lock state through Windows Forms and shows the warning only when a
        /// resource handler is available to supply its text.
        /// </summary>
        private void HandleCapsLock()
        {
            if (Control.IsKeyLocked(Keys.Capital) && Configuration?.ResourceHandler != null)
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

        /// <summary>
        /// The warning shows only when no error is visible and there is a message to show; an empty
        /// DatabaseViewInformationText, meaning both pairs passed, collapses it.
        /// </summary>
        private void SetWarningVisibility()
        {
            if (ErrorVisibility == Visibility.Visible || string.IsNullOrEmpty(DatabaseViewInformationText))
            {
                WarningVisibility = Visibility.Collapsed;
            }
            else
            {
                WarningVisibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Runs after every password change and at initialization. Both pairs are tested each time,
        /// not only the one that changed, so the borders and the shared message reflect all four
        /// fields together.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if (Configuration == null) return;
            
            var errorMessageProxyWriter = TestPassword(QLogsWriterPassword, QLogsWriterPasswordVerification);
            var errorMessageProxyReader = TestPassword(QLogsReaderPassword, QLogsReaderPasswordVerification);
            
            // A failing pair gets the #E64E4E border only if something was typed: a pair with both
            // sides empty still yields the empty-password message but keeps the #CCCCCC border.
            // Example: writer "a" with an empty verification is not empty, fails as a mismatch,
            // and gets #E64E4E.
            if (!string.IsNullOrEmpty(errorMessageProxyWriter))
            {
                if (PasswordsAreEmpty(QLogsWriterPassword, QLogsWriterPasswordVerification))
                {
                    WriterBorderColor = GetSolidColorBrush("#CCCCCC");
                }
                else
                {
                    WriterBorderColor = GetSolidColorBrush("#E64E4E");
                }
            }
            else
            {
                WriterBorderColor = GetSolidColorBrush("#CCCCCC");
            }

            // Same rule for the reader pair, judged independently of the writer result.
            if (!string.IsNullOrEmpty(errorMessageProxyReader))
            {
                if (PasswordsAreEmpty(QLogsReaderPassword, QLogsReaderPasswordVerification))
                {
                    ReaderBorderColor = GetSolidColorBrush("#CCCCCC");
                }
                else
                {
                    ReaderBorderColor = GetSolidColorBrush("#E64E4E");
                }
            }
            else
            {
                ReaderBorderColor = GetSolidColorBrush("#CCCCCC");
            }

            DatabaseViewInformationText = errorMessageProxyWriter;

            // Only one message is shown, and the writer's takes priority. Example: a valid writer
            // pair and a mismatched reader pair give the reader's mismatch text; two failing pairs
            // give the writer's text.
            DatabaseViewInformationText = !string.IsNullOrEmpty(errorMessageProxyWriter)
                ? errorMessageProxyWriter
                : errorMessageProxyReader;

            // Next is enabled only when neither pair produced a message; EnableNextButton and
            // DisableNextButton raise a change message only when the state actually flips.
            if (string.IsNullOrEmpty(DatabaseViewInformationText))
            {
                EnableNextButton();
            }
            else
            {
                SetWarningVisibility();
                DisableNextButton();
            }
        }

        /// <summary>
        /// Returns the first rule one pair fails, in a fixed order: both sides empty, a forbidden
        /// character in either field, then inequality. An empty string means the pair passed, and a
        /// null Configuration also returns empty.
        /// </summary>
        private string TestPassword(SecureString password, SecureString passwordVerification)
        {
            if (Configuration == null) return string.Empty;
            // A pair with only one side empty is not caught here; it falls through and fails later
            // as a mismatch because the lengths differ.
            if (PasswordsAreEmpty(password, passwordVerification))
            {
                return ResourceHandler.GetStringResource("DATABASE_VIEW_WARNING_PASSWORD");
            }

            var errorMessage = GetPasswordForbiddenCharactersMessage(password, passwordVerification);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                return errorMessage;
            }

            if (!PasswordsAreEqual(password, passwordVerification))
            {
                return ResourceHandler.GetStringResource("NEW_PASSWORD_POSTGRE_MISSMATCHING_PASSWORD");
            }
            return string.Empty;
        }

        /// <summary>
        /// Null and zero length both count as empty, and both fields must be empty for the result
        /// to be true.
        /// </summary>
        private  bool PasswordsAreEmpty(SecureString password, SecureString passwordVerification)
        {
            if ((password == null || password.Length == 0) &&
                (passwordVerification == null || passwordVerification.Length == 0))
                return true;
            return false;
        }

        /// <summary>
        /// Returning when Next is already Active means repeated keystrokes do not raise a
        /// ButtonConfigurationChanged message each time.
        /// </summary>
        private void EnableNextButton()
        {
            if (Configuration?.ButtonConfiguration.Next == VisibilityEnum.Active)
                return;

            if (Configuration != null)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Active;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// Mirrors EnableNextButton: the message is raised only when the state changes to Inactive.
        /// </summary>
        private void DisableNextButton()
        {
            if (Configuration?.ButtonConfiguration.Next == VisibilityEnum.Inactive)
                return;

            if (Configuration != null)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Inactive;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// Compares two SecureStrings by copying each into an unmanaged Unicode buffer and
        /// comparing the managed strings read back from them; any exception is reported as not
        /// equal.
        /// </summary>
        private bool PasswordsAreEqual(SecureString password, SecureString passwordVerification)
        {
            var passwordPointer = IntPtr.Zero;
            var verificationPointer = IntPtr.Zero;
            try
            {
                if (password == null || passwordVerification == null) return false;
                // Different lengths are rejected before any unmanaged copy is made.
                if (password.Length != passwordVerification.Length) return false;

                passwordPointer = SecureStringToGlobalAllocUnicode(password);
                verificationPointer = SecureStringToGlobalAllocUnicode(passwordVerification);

                if (PtrToStringUni(passwordPointer) == null || PtrToStringUni(passwordPointer) == null)
                {
                    return false;
                }

                if (PtrToStringUni(passwordPointer)!.Equals(PtrToStringUni(verificationPointer)))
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
                // The finally block runs on every exit, including the early returns taken before
                // any allocation while the pointers are still IntPtr.Zero; both buffers are zeroed
                // and freed here.
                ZeroFreeGlobalAllocUnicode(passwordPointer);
                ZeroFreeGlobalAllocUnicode(verificationPointer);
            }
        }

        /// <summary>
        /// Both fields are checked, and the password field's message is preferred over the
        /// verification field's; null or empty means neither contains a forbidden character.
        /// </summary>
        private string? GetPasswordForbiddenCharactersMessage(SecureString password, SecureString passwordVerification)
        {
            var firstTriggeredMessage = GetForbiddenCharactersMessage(password);
            var secondTriggeredMessage = GetForbiddenCharactersMessage(passwordVerification);
            if (!string.IsNullOrEmpty(firstTriggeredMessage))
            {
                return firstTriggeredMessage;
            }

            return secondTriggeredMessage;
        }
        
        private string GetForbiddenCharactersMessage(SecureString password)
        {
            if(password==null)return string.Empty;
            // The validation manager receives the excluded-character set from
            // ForbiddenCharacterConstants and returns a message or null; null becomes an empty
            // string so callers can test with IsNullOrEmpty.
            var forbiddenCharsFound = _validationManager.ValidateDatabasePasswordIllegalCharacters(ForbiddenCharacterConstants.CharactersToExclude, password);

            return forbiddenCharsFound ?? string.Empty;
        }
        
        /// <summary>
        /// MEF builds the view model with these services; only the commands are wired here, and the
        /// managers and strings are loaded in InitializeViewModel.
        /// </summary>
        [ImportingConstructor]
        public NewLoggingDbViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            GotFocusCommand = new RelayCommand(HandleCapsLock);
            CapsLockCommand = new RelayCommand(HandleCapsLock);
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            // Base initialization runs first, and every step below reads Configuration.
            base.InitializeViewModel(configuration);

            // Assigned before InitStrings and before the password setters, both of which use these
            // managers.
            _validationManager = FlowTools.ValidationManager;
            _resourceHandler = FlowTools.ResourceHandler;

            InitStrings(Configuration.ProductConfiguration.ProductName);

            // Each assignment triggers a full revalidation in which a null field counts as empty,
            // so after the last one both pairs report the empty-password message and the Next
            // button is set from that result.
            QLogsWriterPassword = new SecureString();
            QLogsWriterPasswordVerification = new SecureString();
            QLogsReaderPassword = new SecureString();
            QLogsReaderPasswordVerification = new SecureString();

            ErrorVisibility = Visibility.Collapsed;

            // The listener warning shows only when DbIsOpen is false, which is the same condition
            // under which InitStrings loads its texts.
            DbListenerWarningVisibility = Configuration!.DbIsOpen ? Visibility.Collapsed : Visibility.Visible;

            DisableEnableNextButton();
            HandleCapsLock();
        }

        /// <summary>
        /// Loads the page texts from resources, inserting productName into the explanation and the
        /// writer tooltip with string.Format, and LocalHostname into the listener tooltip.
        /// </summary>
        private void InitStrings(string productName)
        {
            NewLoggingDatabaseViewTitleText = _resourceHandler.GetStringResource("CL_VIEWS_TITLE");
            LoggingDbExplanationText = string.Format(_resourceHandler.GetStringResource("CL_NEW_DATABASE_EXPLANATION"), productName);
            QLogsWriterPasswordDescription = _resourceHandler.GetStringResource("CL_VIEWS_WRITER_PASSWORD_TITLE");
            QLogsReaderPasswordDescription = _resourceHandler.GetStringResource("CL_VIEWS_READER_PASSWORD_TITLE");
            QLogsWriterPasswordTooltipHelpText = string.Format(_resourceHandler.GetStringResource("CL_WRITER_TOOLTIP"),productName);
            QLogsWriterValidatePasswordDescription = _resourceHandler.GetStringResource("CL_CONFIRM_WRITER_PASSWORD");
            QLogsReaderPasswordTooltipHelpText = _resourceHandler.GetStringResource("CL_READER_TOOLTIP");
            QLogsReaderValidatePasswordDescription = _resourceHandler.GetStringResource("CL_CONFIRM_READER_PASSWORD");
            ConfigureLoggingText = _resourceHandler.GetStringResource("CL_CONFIGURE_CL_CHECKBOX");
            // The listener warning texts are loaded only when DbIsOpen is false; otherwise they
            // stay unset.
            if (Configuration!.DbIsOpen == false)
            {
                DbListenerWarningTitle = _resourceHandler.GetStringResource("NEW_LOGGING_DATABASE_WARNING_TITLE");
                DbListenerWarningText = _resourceHandler.GetStringResource("NEW_LOGGING_DATABASE_WARNING_TEXT");
                DbListenerWarningTooltipText = string.Format(_resourceHandler.GetStringResource("NEW_LOGGING_DATABASE_WARNING_TOOLTIP_TEXT"), Configuration.LocalHostname);
            }
        }
    }
}
