/*
 * Backs an installer page that collects database connection settings (host, port, user, password
 * with optional confirmation) and whether a local database should be installed. Each bound setter
 * writes its value through to the SharedPersistencePropertiesUIConfiguration that
 * InitializeViewModel receives, so that object is the state shared with the rest of the flow.
 * Password and checkbox changes run DisableEnableNextButton, which picks a message through
 * SetDatabaseViewInformationText and enables or disables Next by editing the configuration's
 * button settings and raising a change through the message helper. Connection test results held in
 * the configuration reach the view through the IDataErrorInfo indexer, and editing a connection
 * field clears them through ClearError. The host, port and user-name setters read Configuration
 * without a null check, so they are assigned only after InitializeViewModel has supplied one.
 */
using GalaSoft.MvvmLight.Command;
using Garvovex.Burn.Common;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.UI.Common.ViewModels;
using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using System.Windows.Media;

namespace Garvovex.Burn.UI.Sense.ViewModels
{
    /// <summary>
    /// Exported to MEF under a string contract name, so importers resolve it by that name rather
    /// than by type.
    /// </summary>
    [Export("SharedPersistencePropertiesViewModel")]
    public class SharedPersistencePropertiesViewModel : ButtonViewModel, IDataErrorInfo
    {
        /// <summary>
        /// Taken from the flow tools in the constructor and used only to check passwords for
        /// forbidden characters.
        /// </summary>
        private IValidationManager _validationManager;
        /// <summary>
        /// Set by the indexer when the stored connection test result applies to the field being
        /// validated, read by the DatabaseViewInformationText setter to decide whether to show the
        /// error panel, and reset by ClearError.
        /// </summary>
        private bool ConnectionValidationError = false;

        /// <summary>
        /// Uses an "as" cast, so this is null whenever the base configuration is some other type;
        /// many members below return early in that case.
        /// </summary>
        public SharedPersistencePropertiesUIConfiguration Configuration => _configuration as SharedPersistencePropertiesUIConfiguration;

        /// <summary>
        /// These title and help-text properties are plain auto-properties filled by InitStrings;
        /// unlike the Get/Set-backed properties, their setters raise no change notification here.
        /// </summary>
        public string SharedPersistencePropertiesViewTitle { get; set; }

        public string SharedPersistencePropertiesInstallDbTitle { get; set; }

        public string SharedPersistencePropertiesDbHostnameTitle { get; set; }

        public string SharedPersistencePropertiesDbPortTitle { get; set; }

        public string SharedPersistencePropertiesDbUserTitle { get; set; }

        public string SharedPersistencePropertiesDbPasswordTitle { get; set; }

        public string PropertiesExplanationText { get; set; }

        public string DbHostnameTooltipHelpText { get; set; }

        public string DbPortTooltipHelpText { get; set; }

        public string DbUsernameTooltipHelpText { get; set; }

        public string PropertiesExplanationTooltipText { get; set; }

        public string ConfirmPasswordTitle { get; set; }

        public string DatabaseInfoLinkText { get; set; }

        public Visibility InstallLocalDbVisibility { get; set; }

        public RelayCommand LocalDbCommand { get; set; }

        /// <summary>
        /// Starts as "localhost", so calling UnstashHostname before any other host name has been
        /// stashed sets the field to "localhost".
        /// </summary>
        private string _stashedHostname = "localhost";

        public Visibility ConfirmPasswordVisibility
        {
            get { return Get(() => ConfirmPasswordVisibility); }
            set { Set(() => ConfirmPasswordVisibility, value); }
        }

        /// <summary>
        /// Host entry and local installation are inverse choices: enabling the text box stores
        /// InstallLocalDb = false, and disabling it stores true.
        /// </summary>
        public bool DatabaseHostNameTextBoxEnabled
        {
            get { return Get(() => DatabaseHostNameTextBoxEnabled); }
            set
            {
                Set(() => DatabaseHostNameTextBoxEnabled, value);

                if (Configuration != null)
                {
                    Configuration.InstallLocalDb = !value;
                }
            }
        }

        /// <summary>
        /// The constructor assigns this before any configuration exists, so that first call returns
        /// after updating only the bound value.
        /// </summary>
        public bool InstallDbCheckboxIsChecked
        {
            get { return Get(() => InstallDbCheckboxIsChecked); }
            set
            {
                Set(() => InstallDbCheckboxIsChecked, value);

                if (Configuration == null)
                {
                    return;
                }

                // Written to the configuration before the two calls below, because
                // ShowHideConfirmPassword and DisableEnableNextButton read the configuration's
                // copy, not this property.
                Configuration.InstallDbCheckboxIsChecked = value;

                ShowHideConfirmPassword();
                DisableEnableNextButton();
            }
        }

        public string DatabaseHostname
        {
            get { return Get(() => DatabaseHostname); }
            set
            {
                Set(() => DatabaseHostname, value);

                // Comparing with the stored value means that re-assigning the same host, as
                // InitializeViewModel does, keeps a connection validation message from an earlier
                // test; only a real edit clears it.
                if (DatabaseHostname != Configuration.DatabaseHostname)
                {
                    Configuration.DatabaseHostname = DatabaseHostname;
                    if (!string.IsNullOrEmpty(Configuration.ConnectionValidationMessage))
                    {
                        ClearError();
                    }
                }
            }
        }

        /// <summary>
        /// Same write-through and clear-on-change pattern as DatabaseHostname.
        /// </summary>
        public string DatabaseUserName
        {
            get { return Get(() => DatabaseUserName); }
            set
            {
                Set(() => DatabaseUserName, value);

                if (DatabaseUserName != Configuration.DatabaseUserName)
                {
                    Configuration.DatabaseUserName = DatabaseUserName;
                    if (!string.IsNullOrEmpty(Configuration.ConnectionValidationMessage))
                    {
                        ClearError();
                    }
                }
            }
        }

        /// <summary>
        /// Same write-through and clear-on-change pattern as DatabaseHostname; the port is kept as
        /// text.
        /// </summary>
        public string DatabasePort
        {
            get { return Get(() => DatabasePort); }
            set
            {
                Set(() => DatabasePort, value);

                if (DatabasePort != Configuration.DatabasePort)
                {
                    Configuration.DatabasePort = DatabasePort;
                    if (!string.IsNullOrEmpty(Configuration.ConnectionValidationMessage))
                    {
                        ClearError();
                    }
                }
            }
        }

        /// <summary>
        /// Unlike the text fields there is no equality check, so every assignment re-evaluates the
        /// Next button and the warning.
        /// </summary>
        public SecureString DatabaseUserPassword
        {
            get { return Get(() => DatabaseUserPassword); }
            set
            {
                Set(() => DatabaseUserPassword, value);

                if (Configuration != null)
                {
                    Configuration.DatabaseUserPassword = value;
                }

                // DisableEnableNextButton runs first because it rewrites
                // DatabaseViewInformationText, which SetWarningVisibility then reads.
                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        /// <summary>
        /// The confirmation goes through the same steps as the password, so typing in either box
        /// re-runs the mismatch check.
        /// </summary>
        public SecureString ConfirmPassword
        {
            get { return Get(() => ConfirmPassword); }
            set
            {
                Set(() => ConfirmPassword, value);

                if (Configuration != null)
                {
                    Configuration.ConfirmPassword = value;
                }

                DisableEnableNextButton();
                SetWarningVisibility();
            }
        }

        public Visibility WarningVisibility
        {
            get { return Get(() => WarningVisibility); }
            set { Set(() => WarningVisibility, value); }
        }

        public SolidColorBrush BorderColor
        {
            get { return Get(() => BorderColor); }
            set { Set(() => BorderColor, value); }
        }

        public string DatabaseViewInformationText
        {
            get { return Get(() => DatabaseViewInformationText); }
            set
            {
                Set(() => DatabaseViewInformationText, value);
                // The setter can show the error panel but never hides it;
                // SetDatabaseViewInformationText and ClearError collapse it.
                if (!string.IsNullOrEmpty(Configuration.ConnectionValidationMessage) && ConnectionValidationError)
                {
                    ErrorVisibility = Visibility.Visible;
                }
            }
        }

        public Visibility ErrorVisibility
        {
            get { return Get(() => ErrorVisibility); }
            set { Set(() => ErrorVisibility, value); }
        }

        public Visibility DatabaseInfoVisibility
        {
            get { return Get(() => DatabaseInfoVisibility); }
            set
            {
                // The link is tab-reachable only when fully Visible; both Hidden and Collapsed
                // remove it from tab order.
                DatabaseInfoTabable = value == Visibility.Visible;
                Set(() => DatabaseInfoVisibility, value);
            }
        }

        public bool DatabaseInfoTabable
        {
            get { return Get(() => DatabaseInfoTabable); }
            set { Set(() => DatabaseInfoTabable, value); }
        }

        public RelayCommand DatabaseInfoCommand { get; set; }

        /// <summary>
        /// MEF calls this constructor and supplies both arguments.
        /// </summary>
        [ImportingConstructor]
        public SharedPersistencePropertiesViewModel(IFlowTools flowTools, IMessageHelper messageHelper) : base(flowTools, messageHelper)
        {
            InstallDbCheckboxIsChecked = false;
            ConfirmPasswordVisibility = Visibility.Collapsed;

            // Must be set before any password check, since GetForbiddenCharactersMessage uses it
            // unconditionally.
            _validationManager = flowTools.ValidationManager;
        }

        /// <summary>
        /// Reads Configuration without a null check, so it relies on InitializeViewModel having
        /// tested it; productName fills the placeholder in the explanation format strings.
        /// </summary>
        public void InitStrings(string productName)
        {
            SharedPersistencePropertiesViewTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_TITLE");

            // An existing database gets the "use" label instead of the "install" label.
            SharedPersistencePropertiesInstallDbTitle = Configuration.DatabaseExists
                ? ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_USE_DB")
                : ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_INSTALL_DB");

            SharedPersistencePropertiesDbHostnameTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_DB_HOSTNAME");
            SharedPersistencePropertiesDbPortTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_DB_PORT");
            SharedPersistencePropertiesDbUserTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_DB_USER");
            SharedPersistencePropertiesDbPasswordTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_DATABASE_PROPERTIES_VIEW_DB_PASSWORD");

            // Creating a cluster and joining one use separate text sets; the early return keeps
            // the join texts from overwriting the create texts.
            if (Configuration.CreateCluster)
            {
                PopulateStringsForCreateCluster(productName);
                return;
            }

            PopulateStringsForJoinCluster(productName);
        }

        /// <summary>
        /// Differs from the create variant only in the explanation, port tooltip and user-name
        /// tooltip keys; the other four strings are the same.
        /// </summary>
        private void PopulateStringsForJoinCluster(string productName)
        {
            PropertiesExplanationText = string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_EXPLANATION_TEXT_JOIN"), productName);
            DbHostnameTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_HOSTNAME_TOOLTIP_TEXT");
            DbPortTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_PORT_TOOLTIP_TEXT_JOIN");
            DbUsernameTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_USERNAME_TOOLTIP_TEXT_JOIN");
            PropertiesExplanationTooltipText = string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_EXPLANATION_TOOLTIP_TEXT"), productName);
            ConfirmPasswordTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_CONFIRM_PASSWORD_TITLE");
            DatabaseInfoLinkText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_WHY_DB_TEXT");
        }

        private void PopulateStringsForCreateCluster(string productName)
        {
            PropertiesExplanationText = string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_EXPLANATION_TEXT"), productName);
            DbHostnameTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_HOSTNAME_TOOLTIP_TEXT");
            DbPortTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_PORT_TOOLTIP_TEXT");
            DbUsernameTooltipHelpText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_DB_USERNAME_TOOLTIP_TEXT");
            PropertiesExplanationTooltipText = string.Format(ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_EXPLANATION_TOOLTIP_TEXT"), productName);
            ConfirmPasswordTitle = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_CONFIRM_PASSWORD_TITLE");
            DatabaseInfoLinkText = ResourceHandler.GetStringResource("SHARED_PERSISTENCE_PROPERTIES_WHY_DB_TEXT");
        }

        /// <summary>
        /// Order matters: strings and commands come first, then the checkbox, so
        /// EvaluateDatabaseHostNameTextBoxEnabled and the later button check see the stored
        /// checkbox state.
        /// </summary>
        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            if (Configuration == null)
            {
                return;
            }

            var productName = Configuration.ProductConfiguration.ProductName;

            InitStrings(productName);

            // The local-database shortcut is offered only when a cluster is being created.
            LocalDbCommand = new RelayCommand(PopulateLocalDb);
            InstallLocalDbVisibility = Configuration.CreateCluster 
                ? Visibility.Visible 
                : Visibility.Collapsed;
            
            InstallDbCheckboxIsChecked = Configuration.InstallDbCheckboxIsChecked;
            // Example: creating a cluster with the checkbox checked yields false, which also
            // stores InstallLocalDb = true.
            DatabaseHostNameTextBoxEnabled = EvaluateDatabaseHostNameTextBoxEnabled();
            DatabaseHostname = Configuration.DatabaseHostname;
            DatabasePort = Configuration.DatabasePort;
            DatabaseUserName = Configuration.DatabaseUserName;
            // Passwords are never restored from the configuration; both start empty, so Next stays
            // disabled until the user types a password again.
            DatabaseUserPassword = new SecureString();
            ConfirmPassword = new SecureString();
            // The second argument always returns true, so the link is always executable.
            DatabaseInfoCommand = new RelayCommand(OpenDatabaseInfoPage, () => true);
            SetDatabaseViewInformationText();
            DisableEnableNextButton();
            ShowHideConfirmPassword();
            // Reset last, because the preceding calls can change DatabaseInfoVisibility, which
            // also sets this value.
            DatabaseInfoTabable = false;
        }

        private void OpenDatabaseInfoPage()
        {
            // The link is the product documentation base URL, a slash, and the database-info
            // alias.
            string url = Configuration.ProductConfiguration.DocumentationUrl + "/" + DocumentationConstants.DATABASE_INFO_ALIAS;
            FlowTools.SystemDependencyManager.LaunchWebBrowser(url);
        }

        /// <summary>
        /// Checking the box and clearing both passwords makes the user enter a fresh password for
        /// the new local database; the empty password leaves Next disabled.
        /// </summary>
        private void PopulateLocalDb()
        {
            if (_configuration != null)
            {
                InstallDbCheckboxIsChecked = true;
                DatabaseUserPassword = new SecureString();
                ConfirmPassword = new SecureString();
            }
        }

        /// <summary>
        /// Null configuration gives false; joining a cluster always allows host entry; when
        /// creating one, host entry is allowed only if no local database is being installed.
        /// </summary>
        private bool EvaluateDatabaseHostNameTextBoxEnabled()
        {
            if (Configuration == null)
            {
                return false;
            }

            if (Configuration.CreateCluster == false)
            {
                return true;
            }

            return Configuration.InstallDbCheckboxIsChecked == false;
        }

        /// <summary>
        /// Example: with "db01" in the field, the stash becomes "db01" and the field becomes
        /// "localhost"; a second call leaves the stash as "db01" because the field now holds
        /// "localhost".
        /// </summary>
        public void StashHostname()
        {
            if (DatabaseHostname != null && !DatabaseHostname.Equals("localhost"))
            {
                _stashedHostname = DatabaseHostname;
            }

            DatabaseHostname = "localhost";
        }

        /// <summary>
        /// Assigning through the property means a restored host that differs from the stored one
        /// also clears any connection validation message.
        /// </summary>
        public void UnstashHostname()
        {
            DatabaseHostname = _stashedHostname;
        }

        /// <summary>
        /// Returns false for null, different lengths, or any exception; otherwise copies both
        /// secure strings to unmanaged Unicode buffers and compares the resulting strings
        /// ordinally.
        /// </summary>
        private bool PasswordsAreEqual()
        {
            var passwordPointer = IntPtr.Zero;
            var confirmPasswordPointer = IntPtr.Zero;

            try
            {
                //if the passwords are of different length, they can not be equal
                if ((DatabaseUserPassword == null) || (ConfirmPassword == null) || (DatabaseUserPassword.Length != ConfirmPassword.Length))
                {
                    return false;
                }
                // Both buffers are zeroed and freed in the finally block on every exit path after
                // this point.
                passwordPointer = Marshal.SecureStringToGlobalAllocUnicode(DatabaseUserPassword);
                confirmPasswordPointer = Marshal.SecureStringToGlobalAllocUnicode(ConfirmPassword);

                if (Marshal.PtrToStringUni(passwordPointer) != null && Marshal.PtrToStringUni(passwordPointer) != null)
                {
                    return Marshal.PtrToStringUni(passwordPointer).Equals(Marshal.PtrToStringUni(confirmPasswordPointer)) ? true : false;
                }

                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(passwordPointer);
                Marshal.ZeroFreeGlobalAllocUnicode(confirmPasswordPointer);
            }
        }

        /// <summary>
        /// Chooses one message by priority: forbidden characters in either password, then the
        /// caller's text (such as a mismatch), then a configuration validation message while both
        /// password boxes are empty, then nothing once a password is typed, and otherwise a prompt
        /// to set a password for a new local install.
        /// </summary>
        private void SetDatabaseViewInformationText(string text = "")
        {
            // Collapsed first, so only the validation-message branch or the
            // DatabaseViewInformationText setter can bring the error panel back.
            ErrorVisibility = Visibility.Collapsed;
            var userPasswordCharValidation = GetPasswordForbiddenCharactersMessage();
            // Used as the border colour by the first three branches; the last two use the neutral
            // colour.
            const string borderColorWarning = "#E64E4E";
            if (!string.IsNullOrEmpty(userPasswordCharValidation))
            {
                DatabaseViewInformationText = userPasswordCharValidation;
                BorderColor = GetSolidColorBrush(borderColorWarning);
            }
            else if (!string.IsNullOrEmpty(text))
            {
                DatabaseViewInformationText = text;
                BorderColor = GetSolidColorBrush(borderColorWarning);
            }
            else if (!string.IsNullOrEmpty(Configuration.ValidationMessage) && (DatabaseUserPassword?.Length ?? 0) == 0 && (ConfirmPassword?.Length ?? 0) == 0)
            {
                ErrorVisibility = Visibility.Visible;
                DatabaseViewInformationText = Configuration.ValidationMessage;
                BorderColor = GetSolidColorBrush(borderColorWarning);
            }
            else if (DatabaseUserPassword?.Length > 0)
            {
                DatabaseViewInformationText = string.Empty;
                BorderColor = GetSolidColorBrush("#CCCCCC");
            }
            else
            {
                // The condition matches ShowHideConfirmPassword: the prompt appears only when the
                // confirmation box is also shown.
                DatabaseViewInformationText = InstallDbCheckboxIsChecked && Configuration.CreateCluster && !Configuration.DatabaseExists
                    ? ResourceHandler.GetStringResource("DATABASE_VIEW_WARNING_PASSWORD")
                    : string.Empty;
                BorderColor = GetSolidColorBrush("#CCCCCC");
            }

            SetWarningVisibility();
        }

        /// <summary>
        /// The user-password message wins; the confirmation's message is returned only when the
        /// first is empty.
        /// </summary>
        private string GetPasswordForbiddenCharactersMessage()
        {
            var userPasswordCharValidation = GetForbiddenCharactersMessage(DatabaseUserPassword);
            var confirmPasswordCharValidation = GetForbiddenCharactersMessage(ConfirmPassword);

            if (!string.IsNullOrEmpty(userPasswordCharValidation))
            {
                return userPasswordCharValidation;
            }

            return confirmPasswordCharValidation;
        }

        /// <summary>
        /// Null input and a null result both become an empty string, so callers need only test
        /// IsNullOrEmpty.
        /// </summary>
        private string GetForbiddenCharactersMessage(SecureString password)
        {
            if (password == null)
            {
                return string.Empty;
            }

            var message = _validationManager.ValidateDatabasePasswordIllegalCharacters(ForbiddenCharacterConstants.CharactersToExclude, password);
            return message ?? string.Empty;
        }

        /// <summary>
        /// Parses a hex colour string into a new brush on every call.
        /// </summary>
        private static SolidColorBrush GetSolidColorBrush(string hexValue)
        {
            return (SolidColorBrush)new BrushConverter().ConvertFrom(hexValue);
        }

        /// <summary>
        /// The warning shows only when there is text and the error panel is not visible, so this
        /// method never makes both visible at once.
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
        /// Three cases: no password keeps Next disabled; a new local install with differing
        /// passwords shows the mismatch message and disables Next; otherwise any remaining message,
        /// such as forbidden characters, still disables it.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if (Configuration == null)
            {
                return;
            }

            if (DatabaseUserPassword == null || DatabaseUserPassword.Length == 0)
            {
                SetDatabaseViewInformationText();
                DisableNextButton();
            }
            else if (Configuration.InstallDbCheckboxIsChecked && !PasswordsAreEqual() && !Configuration.DatabaseExists)
            {
                SetDatabaseViewInformationText(ResourceHandler.GetStringResource("NEW_PASSWORD_POSTGRE_MISSMATCHING_PASSWORD"));
                DisableNextButton();
                // Keeps the mismatch shown as a warning rather than an error.
                ErrorVisibility = Visibility.Collapsed;
            }
            else
            {
                SetDatabaseViewInformationText();
                if (!string.IsNullOrEmpty(DatabaseViewInformationText))
                {
                    DisableNextButton();
                }
                else
                {
                    // Acts only on a change of state, so repeated keystrokes raise one
                    // notification rather than many.
                    if (Configuration.ButtonConfiguration.Next != VisibilityEnum.Visible)
                    {
                        Configuration.ButtonConfiguration.Next = VisibilityEnum.Visible;
                        // Recomputed after Next becomes visible, then the error panel and database
                        // info link are hidden.
                        SetDatabaseViewInformationText();
                        ErrorVisibility = Visibility.Collapsed;
                        DatabaseInfoVisibility = Visibility.Collapsed;
                        MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
                    }
                }
            }
        }

        /// <summary>
        /// Reads Configuration without a null check; its only caller has already returned when that
        /// is null.
        /// </summary>
        private void DisableNextButton()
        {
            if (Configuration.ButtonConfiguration.Next != VisibilityEnum.Disabled)
            {
                Configuration.ButtonConfiguration.Next = VisibilityEnum.Disabled;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }
        /// <summary>
        /// The confirmation field appears only when creating a cluster with a new local database
        /// being installed.
        /// </summary>
        private void ShowHideConfirmPassword()
        {
            ConfirmPasswordVisibility = Configuration.InstallDbCheckboxIsChecked && Configuration.CreateCluster && !Configuration.DatabaseExists
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        /// <summary>
        /// Part of IDataErrorInfo; every indexer call overwrites it with the latest field's
        /// message.
        /// </summary>
        public string Error { get; private set; }

        /// <summary>
        /// WPF validation queries this with each bound property name; each case decides whether the
        /// stored connection test result applies to that field, and other names yield an empty
        /// error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (Configuration != null)
                {
                    switch (columnName)
                    {
                        case nameof(DatabaseHostname):
                            {
                                // C# binds && before ||, so this is true for a
                                // HostAndCredentialsError with a non-empty message, or for
                                // DatabaseMissingError whatever the message.
                                ConnectionValidationError = !string.IsNullOrEmpty(Configuration.ConnectionValidationMessage) &&
                                Configuration.ConnectionTestResult == ConnectionTestResultEnum.HostAndCredentialsError ||
                                Configuration.ConnectionTestResult == ConnectionTestResultEnum.DatabaseMissingError;
                                Error = ConnectionValidationError ? Configuration.ConnectionValidationMessage : string.Empty;
                                // When not flagged the text is re-assigned unchanged, which still
                                // runs its setter.
                                DatabaseViewInformationText = ConnectionValidationError ? Error : DatabaseViewInformationText;
                                // Any of the three missing-database flags shows the info link;
                                // otherwise it is Hidden, which keeps its layout space.
                                DatabaseInfoVisibility = Configuration.HybridDbMissing | Configuration.QsMQDbMissing | Configuration.LicensesDbMissing ? Visibility.Visible : Visibility.Hidden;
                                break;
                            }

                        case nameof(DatabasePort):
                            {
                                // True when the message is non-empty and the result is
                                // HostAndCredentialsError or PortError, or whenever the result is
                                // DatabaseMissingError.
                                ConnectionValidationError = !string.IsNullOrEmpty(Configuration.ConnectionValidationMessage) &&
                                (Configuration.ConnectionTestResult == ConnectionTestResultEnum.HostAndCredentialsError ||
                                Configuration.ConnectionTestResult == ConnectionTestResultEnum.PortError) ||
                                Configuration.ConnectionTestResult == ConnectionTestResultEnum.DatabaseMissingError;
                                Error = ConnectionValidationError ? Configuration.ConnectionValidationMessage : string.Empty;
                                DatabaseViewInformationText = ConnectionValidationError ? Error : DatabaseViewInformationText;
                                DatabaseInfoVisibility = Configuration.HybridDbMissing | Configuration.QsMQDbMissing | Configuration.LicensesDbMissing ? Visibility.Visible : Visibility.Hidden;
                                break;
                            }

                        case nameof(DatabaseUserName):
                        case nameof(DatabaseUserPassword):
                            {
                                // User name and password are flagged only for a CredentialsError
                                // with a non-empty message.
                                ConnectionValidationError = !string.IsNullOrEmpty(Configuration.ConnectionValidationMessage) && 
                                    Configuration.ConnectionTestResult == ConnectionTestResultEnum.CredentialsError;
                                Error = ConnectionValidationError ? Configuration.ConnectionValidationMessage : string.Empty;
                                DatabaseViewInformationText = ConnectionValidationError ? Error : DatabaseViewInformationText;
                                break;
                            }
                    }
                }

                // Runs after any text change so the warning and error panel do not both show.
                SetWarningVisibility();
                return Error;
            }
        }
        /// <summary>
        /// Resets the error UI, the stored connection message and the missing-database flags, then
        /// re-evaluates Next because the information text was just emptied.
        /// </summary>
        private void ClearError()
        {
            ErrorVisibility = Visibility.Collapsed;
            WarningVisibility = Visibility.Collapsed;
            Configuration.ConnectionValidationMessage = string.Empty;
            ConnectionValidationError = false;
            DatabaseViewInformationText = string.Empty;
            Configuration.HybridDbMissing = false;
            Configuration.QsMQDbMissing = false;
            Configuration.LicensesDbMissing = false;
            DatabaseInfoVisibility = Visibility.Hidden;
            DisableEnableNextButton();
        }
        
        /// <summary>
        /// Clears the missing-database flags before leaving, so a later indexer call does not show
        /// the info link because of an old result.
        /// </summary>
        public override void NavigateActivityFinished()
        {
            Configuration.HybridDbMissing = false;
            Configuration.QsMQDbMissing = false;
            Configuration.LicensesDbMissing = false;
            base.NavigateActivityFinished();
        }
    }
}
