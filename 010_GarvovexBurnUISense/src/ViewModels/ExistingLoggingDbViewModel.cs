/*
 * Backs a view where the user enters the host, the port and the writer and reader passwords of an
 * existing logging database. Each setter copies its value into the shared configuration object.
 * Password changes re-run an illegal-character check, which sets both password border brushes, the
 * information text and whether Next is shown. The IDataErrorInfo indexer reads the connection-test
 * results stored in that configuration to flag the hostname, port or password fields. Editing the
 * host or port after such a result wipes all stored results through ClearError.
 * InitializeViewModel must run before the setters do anything, because Configuration and the
 * validation manager are only available after it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows.Forms;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Interfaces.UI;
using Garvovex.Burn.UI.Common.ViewModels;


namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// Exported under a string contract name, so the view is resolved by that name and its two
    /// constructor services are supplied through the importing constructor.
    /// </summary>
    [Export("ExistingLoggingDbViewModel")]
    public class ExistingLoggingDbViewModel : ButtonViewModel, IDataErrorInfo, ICapsLockWarning
    {
        /// <summary>
        /// Taken from FlowTools in InitializeViewModel; TestPassword uses it only after
        /// Configuration is non-null, which also only happens after initialization.
        /// </summary>
        private IValidationManager _validationManager;
        private IResourceHandler _resourceHandler;
        /// <summary>
        /// Recomputed by the indexer from the stored connection-test results, and read by the
        /// hostname and port setters to decide whether an edit should wipe those results.
        /// </summary>
        private bool _reachabilityError;
        private bool _invalidPort;

        public new ExistingLoggingDatabaseUIConfiguration Configuration
        {
            get
            {
                // The `as` cast gives null when the base configuration is not of this type, or
                // before InitializeViewModel; every setter checks for null before writing through
                // it.
                return _configuration as ExistingLoggingDatabaseUIConfiguration;
            }
        }

        #region Strings
        public string LoggingDbHostnameTitle { get; set; }
        public string LoggingDbHostnameTooltipHelpText { get; set; }
        public string LoggingDbPortTitle { get; set; }
        public string LoggingDbPortTooltipHelpText { get; set; }
        public string ExistingLoggingDatabaseViewTitleText { get; set; }
        public string QLogsWriterPasswordDescription { get; set; }
        public string QLogsWriterPasswordTooltipHelpText { get; set; }
        public string QLogsReaderPasswordDescription { get; set; }
        public string QLogsReaderPasswordTooltipHelpText { get; set; }
        public string LoggingDbExplanationText { get; set; }
        public string ConfigureLoggingText { get; set; }
        #endregion

        public string LoggingDbHostname
        {
            get { return Get(() => LoggingDbHostname); }
            set
            {
                Set(() => LoggingDbHostname, value);
                // The configuration is only written, and stale errors only cleared, when the value
                // really differs, so the initial copy from configuration in InitializeViewModel
                // never triggers ClearError.
                if (Configuration != null)
                {
                    if (LoggingDbHostname != Configuration.LoggingDbHostname)
                    {
                        Configuration.LoggingDbHostname = LoggingDbHostname;

                        // Clear error
                        if(_reachabilityError)
                        {
                            // Only a reachability failure is cleared here; a stored invalid-port
                            // result survives a hostname edit, unlike the port setter below.
                            this.ClearError();
                        }
                    }
                }
            }
        }

        public System.Security.SecureString QLogsWriterPassword
        {
            get { return Get(() => QLogsWriterPassword); }
            set
            {
                Set(() => QLogsWriterPassword, value); 
                if (Configuration != null)
                {
                    // A non-empty password clears only this side's stored message and resets its
                    // test result to Undefined, so the indexer stops flagging the writer field;
                    // the reader side is left alone.
                    Configuration.QLogsWriterPassword = QLogsWriterPassword;
                    if (!PasswordIsEmpty(QLogsWriterPassword) &&
                        !string.IsNullOrEmpty(Configuration.WriterPasswordValidationMessage))
                    {
                        Configuration.WriterPasswordValidationMessage = String.Empty;
                        Configuration.WriterConnectionTestResult = ConnectionTestResultEnum.Undefined;
                    }
                }
                // Runs even when Configuration is null, but it returns early in that case, so
                // before initialization only the warning visibility is recomputed.
                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public System.Security.SecureString QLogsReaderPassword
        {
            get { return Get(() => QLogsReaderPassword); }
            set
            {
                Set(() => QLogsReaderPassword, value);
                if (Configuration != null)
                {
                    // Mirrors the writer setter for the reader side: a non-empty password resets
                    // the reader message and test result only.
                    Configuration.QLogsReaderPassword = QLogsReaderPassword;
                    if (!PasswordIsEmpty(QLogsReaderPassword) &&
                        !string.IsNullOrEmpty(Configuration.ReaderPasswordValidationMessage))
                    {
                        Configuration.ReaderPasswordValidationMessage = String.Empty;
                        Configuration.ReaderConnectionTestResult = ConnectionTestResultEnum.Undefined;
                    }
                }
                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public string LoggingDbPort
        {
            get { return Get(() => LoggingDbPort); }
            set
            {
                Set(() => LoggingDbPort, value);
                if (Configuration != null)
                {
                    // Either a stored invalid-port result or a reachability failure makes a port
                    // edit clear every stored result via ClearError.
                    if (LoggingDbPort != Configuration.LoggingDbPort)
                    {
                        Configuration.LoggingDbPort = LoggingDbPort;

                        // Clear error
                        if (_invalidPort || _reachabilityError)
                        {
                            this.ClearError();
                        }
                    }
                }
            }
        }

        public string DatabaseViewInformationText
        {
            get { return Get(() => DatabaseViewInformationText); }
            set { Set(() => DatabaseViewInformationText, value); }
        }

        /// <summary>
        /// Setting this cascades: SetWarningVisibility sets WarningVisibility, whose setter then
        /// recomputes InformationVisibility, so all three stay consistent.
        /// </summary>
        public Visibility ErrorVisibility
        {
            get { return Get(() => ErrorVisibility); }
            set
            {
                Set(() => ErrorVisibility, value);
                this.SetWarningVisibility();
            }
        }

        public Visibility WarningVisibility
        {
            get { return Get(() => WarningVisibility); }
            set
            {
                Set(() => WarningVisibility, value);
                this.SetInformationVisibility();
            }
        }

        private void SetInformationVisibility()
        {
            // The information area is shown when either the error or the warning is visible; for
            // example error Collapsed and warning Visible gives Visible.
            InformationVisibility = ErrorVisibility == Visibility.Visible || WarningVisibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public Visibility InformationVisibility
        {
            get { return Get(() => InformationVisibility); }
            set { Set(() => InformationVisibility, value); }
        }

        public Visibility CapsLockWarningVisibility
        {
            get { return Get(() => CapsLockWarningVisibility); }
            set { Set(() => CapsLockWarningVisibility, value); }
        }

        public string CapsLockWarningText
        {
            get { return Get(() => CapsLockWarningText); }
            set { Set(() => CapsLockWarningText, value); }
        }

        private void SetWarningVisibility()
        {
            // An error always takes precedence over the warning, and an empty information text
            // never shows a warning; for example error Collapsed with text "x" gives a visible
            // warning.
            if (ErrorVisibility == Visibility.Visible ||
                String.IsNullOrEmpty(this.DatabaseViewInformationText))
            {
                this.WarningVisibility = Visibility.Collapsed;
            }
            else
            {
                this.WarningVisibility = Visibility.Visible;
            }
        }

        public SolidColorBrush WriterBorderColor
        {
            get { return Get(() => WriterBorderColor); }
            set { Set(() => WriterBorderColor, value); }
        }

        public SolidColorBrush ReaderBorderColor
        {
            get { return Get(() => ReaderBorderColor); }
            set { Set(() => ReaderBorderColor, value); }
        }

        /// <summary>
        /// A new converter parses the colour string on every call, and the result is cast to
        /// SolidColorBrush because ConvertFrom returns object.
        /// </summary>
        private static SolidColorBrush GetSolidColorBrush(string hexValue)
        {
            BrushConverter brushConverter = new BrushConverter();
            return (SolidColorBrush)brushConverter.ConvertFrom(hexValue);
        }

        private void HandleCapsLock()
        {
            // Control.IsKeyLocked reads the live keyboard state at the moment the focus or
            // caps-lock command fires, so the warning reflects the state at that moment only. The
            // warning text also needs a resource handler on the configuration.
            if (Control.IsKeyLocked(Keys.CapsLock) &&
                Configuration != null &&
                Configuration.ResourceHandler != null)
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
        /// Recomputes the password border brushes, the information text and the Next button from
        /// the current passwords; it does nothing until Configuration exists.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if(Configuration == null)
            {
                return;
            }

            // An empty string from TestPassword means the password passed; any other string is the
            // message to show.
            string writerPasswordValidation = this.TestPassword(this.QLogsWriterPassword);
            string readerPasswordValidation = this.TestPassword(this.QLogsReaderPassword);

            // Each side independently gets one brush when its check fails and another when it
            // passes, so both fields can be marked at once.
            if (!String.IsNullOrEmpty(writerPasswordValidation))
            {
                this.WriterBorderColor = GetSolidColorBrush("#E64E4E");
            }
            else
            {
                this.WriterBorderColor = GetSolidColorBrush("#CCCCCC");
            }
            if (!String.IsNullOrEmpty(readerPasswordValidation))
            {
                this.ReaderBorderColor = GetSolidColorBrush("#E64E4E");
            }
            else
            {
                this.ReaderBorderColor = GetSolidColorBrush("#CCCCCC");
            }

            DatabaseViewInformationText = writerPasswordValidation; // penalized on the writer side
            // The writer message wins when both sides fail; for example writer "A" and reader "B"
            // show "A", while writer "" and reader "B" show "B".
            DatabaseViewInformationText = !String.IsNullOrEmpty(writerPasswordValidation) ? writerPasswordValidation : readerPasswordValidation; // check on the reader side only if it not penalized for the writer

            // Passing validation alone enables Next here, but the empty-password check below can
            // hide it again straight away, raising a second button-configuration change.
            if (String.IsNullOrEmpty(DatabaseViewInformationText))
            {
                this.EnableNextButton();
            }
            else
            {
                this.SetWarningVisibility();
                this.DisableNextButton();
            }

            // Both passwords must be non-empty, so right after InitializeViewModel assigns two
            // empty SecureStrings, Next is hidden.
            if (PasswordIsEmpty(QLogsWriterPassword) ||
                PasswordIsEmpty(QLogsReaderPassword))
            {
                this.DisableNextButton();
            }
        }

        private bool PasswordIsEmpty(System.Security.SecureString password)
        {
            // Null and zero length both count as empty.
            return password == null || password.Length <= 0;
        }

        private void EnableNextButton()
        {
            // The change notification is raised only when the Next state actually flips, which
            // avoids repeated notifications on every keystroke.
            if (Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        private void DisableNextButton()
        {
            if (Configuration.ButtonConfiguration.Next != VisibilityEnum.Hidden)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Hidden;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }

        /// <summary>
        /// A null configuration or null password counts as valid (empty message); otherwise the
        /// validation manager checks the secure string against the shared forbidden-character set.
        /// </summary>
        private string TestPassword(System.Security.SecureString password)
        {
            if (Configuration == null)
            {
                return String.Empty;
            }

            if (password == null)
            {
                return String.Empty;
            }

            return _validationManager.ValidateDatabasePasswordIllegalCharacters(ForbiddenCharacterConstants.CharactersToExclude, password);
        }

        [ImportingConstructor]
        public ExistingLoggingDbViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
            // Both the focus command and the caps-lock command run the same check, so the warning
            // is refreshed when a field gains focus and when the caps-lock command fires.
            this.GotFocusCommand = new GalaSoft.MvvmLight.Command.RelayCommand(HandleCapsLock);
            this.CapsLockCommand = new GalaSoft.MvvmLight.Command.RelayCommand(HandleCapsLock);

            // For clearing errors
            _reachabilityError = false;
            _invalidPort = false;
		}

        /// <summary>
        /// Order matters: the base call sets the configuration that the Configuration property
        /// reads, and the resource handler must be assigned before InitStrings uses it.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);
            this._validationManager = base.FlowTools.ValidationManager;
            this._resourceHandler = base.FlowTools.ResourceHandler;

            InitStrings(Configuration.ProductConfiguration.ProductName);

            // Each assignment runs its setter, so the configuration's passwords are replaced with
            // empty ones and Next is re-evaluated.
            QLogsWriterPassword = new System.Security.SecureString();
            QLogsReaderPassword = new System.Security.SecureString();
            // These values equal the configuration's own values, so the setters store them for
            // binding without clearing errors.
            LoggingDbHostname = Configuration.LoggingDbHostname;
            LoggingDbPort = Configuration.LoggingDbPort;
            ErrorVisibility = Visibility.Collapsed;
            WarningVisibility = Visibility.Collapsed;

            // Called again so the final Next and border state reflects all the values just loaded.
            DisableEnableNextButton();
            HandleCapsLock();
        }

        private void InitStrings(string productName)
        {
            ExistingLoggingDatabaseViewTitleText = this._resourceHandler.GetStringResource("CL_VIEWS_TITLE");

            // The resource text is used as a format string with the product name inserted as
            // argument {0}; the writer tooltip below is built the same way.
            LoggingDbExplanationText = string.Format(this._resourceHandler.GetStringResource("CL_EXISTING_DATABASE_EXPLANATION"), productName);
            QLogsWriterPasswordDescription = this._resourceHandler.GetStringResource("CL_VIEWS_WRITER_PASSWORD_TITLE");
            QLogsReaderPasswordDescription = this._resourceHandler.GetStringResource("CL_VIEWS_READER_PASSWORD_TITLE");

            LoggingDbHostnameTitle = this._resourceHandler.GetStringResource("CL_EXISTING_DATABASE_HOSTNAME_TITLE");
            LoggingDbHostnameTooltipHelpText = this._resourceHandler.GetStringResource("CL_EXISTING_DATABASE_HOSTNAME_TOOLTIP");

            LoggingDbPortTitle = this._resourceHandler.GetStringResource("CL_EXISTING_DATABASE_PORT_TITLE");
            LoggingDbPortTooltipHelpText = this._resourceHandler.GetStringResource("CL_EXISTING_DATABASE_PORT_TOOLTIP");

            QLogsWriterPasswordTooltipHelpText = string.Format(this._resourceHandler.GetStringResource("CL_WRITER_TOOLTIP"), productName);
            QLogsReaderPasswordTooltipHelpText = this._resourceHandler.GetStringResource("CL_READER_TOOLTIP");

            ConfigureLoggingText = this._resourceHandler.GetStringResource("CL_CONFIGURE_CL_CHECKBOX");
        }

        #region IDataErrorInfo Members
        public string Error { get; private set; }
        /// <summary>
        /// Each call recomputes both error flags from the stored writer and reader test results and
        /// may overwrite DatabaseViewInformationText as a side effect; a non-empty return value
        /// marks the named field as invalid.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = String.Empty;

                if (Configuration != null)
                {
                    // A database connection error counts as a reachability failure, so for example
                    // a writer result of FailedDBConnectionError flags the hostname, the port and
                    // the writer password together.
                    _reachabilityError = (Configuration.WriterConnectionTestResult == ConnectionTestResultEnum.FailedHostUnreachable ||
                        Configuration.ReaderConnectionTestResult == ConnectionTestResultEnum.FailedHostUnreachable ||
                        Configuration.WriterConnectionTestResult == ConnectionTestResultEnum.FailedDBConnectionError ||
                        Configuration.ReaderConnectionTestResult == ConnectionTestResultEnum.FailedDBConnectionError);

                    _invalidPort = (Configuration.WriterConnectionTestResult == ConnectionTestResultEnum.FailedInvalidDbPort ||
                        Configuration.ReaderConnectionTestResult == ConnectionTestResultEnum.FailedInvalidDbPort);

                    switch (columnName)
                    {
                        case "LoggingDbHostname":
                            // The stored writer message is preferred, and the reader message is
                            // used only when the writer one is empty.
                            if (_reachabilityError)
                            {
                                Error = "error";
                                DatabaseViewInformationText = Configuration.WriterPasswordValidationMessage;
                                DatabaseViewInformationText = !String.IsNullOrEmpty(DatabaseViewInformationText) ? DatabaseViewInformationText : Configuration.ReaderPasswordValidationMessage;
                            }
                            break;
                        case "LoggingDbPort":
                            if (_reachabilityError || _invalidPort)
                            {
                                Error = "error";
                                DatabaseViewInformationText = Configuration.WriterPasswordValidationMessage;
                                DatabaseViewInformationText = !String.IsNullOrEmpty(DatabaseViewInformationText) ? DatabaseViewInformationText : Configuration.ReaderPasswordValidationMessage;
                            }
                            break;
                        case "QLogsWriterPassword":
                            // A firewall or connection failure flags the password field. Any
                            // information text already set, for example by the hostname check, is
                            // kept instead of being replaced.
                            if (Configuration.WriterConnectionTestResult == ConnectionTestResultEnum.FailedFirewall ||
                                Configuration.WriterConnectionTestResult == ConnectionTestResultEnum.FailedDBConnectionError)
                            {
                                Error = "error";
                                DatabaseViewInformationText = !String.IsNullOrEmpty(DatabaseViewInformationText) ? DatabaseViewInformationText : Configuration.WriterPasswordValidationMessage;
                            }
                            break;
                        case "QLogsReaderPassword":
                            if (Configuration.ReaderConnectionTestResult == ConnectionTestResultEnum.FailedFirewall ||
                                Configuration.ReaderConnectionTestResult == ConnectionTestResultEnum.FailedDBConnectionError)
                            {
                                Error = "error";
                                DatabaseViewInformationText = !String.IsNullOrEmpty(DatabaseViewInformationText) ? DatabaseViewInformationText : Configuration.ReaderPasswordValidationMessage;
                            }
                            break;
                    }
                }

                // Runs after the text may have changed so the warning tracks the message chosen
                // above.
                this.SetWarningVisibility();

                return Error;
            }
        }

        /// <summary>
        /// Resets both sides' messages and test results to Undefined and clears both flags. The
        /// closing DisableEnableNextButton then rebuilds the information text and Next state from
        /// the current passwords, so illegal-character messages come back if they still apply.
        /// </summary>
        private void ClearError()
        {           
            ErrorVisibility = Visibility.Collapsed;
            WarningVisibility = Visibility.Collapsed;
            Configuration.WriterPasswordValidationMessage = String.Empty;
            Configuration.WriterConnectionTestResult = ConnectionTestResultEnum.Undefined;
            Configuration.ReaderPasswordValidationMessage = String.Empty;
            Configuration.ReaderConnectionTestResult = ConnectionTestResultEnum.Undefined;
            _reachabilityError = false;
            _invalidPort = false;
            DatabaseViewInformationText = String.Empty;

            DisableEnableNextButton();
        }

        #endregion

        #region command

        public GalaSoft.MvvmLight.Command.RelayCommand GotFocusCommand { get; }
        public GalaSoft.MvvmLight.Command.RelayCommand CapsLockCommand { get; }

        #endregion
    }
}
