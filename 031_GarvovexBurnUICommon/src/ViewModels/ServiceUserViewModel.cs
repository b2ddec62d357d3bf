/*
 * Collects a user name and password, keeps them in the view's configuration and decides when the
 * Next button may be shown. The bound setters do the work: each edit writes the trimmed, expanded
 * name or the password into Configuration, clears an earlier validation message and re-checks
 * Next. Unchecking the use-user-name option stashes the configured name, and rechecking it
 * restores the name. Validation messages come from Configuration and reach the view through
 * IDataErrorInfo for both fields.
 */
namespace Garvovex.Burn.UI.Common.ViewModels
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Security;
    using System.Windows;
    using Garvovex.Burn.Common;
    using Garvovex.Burn.Common.Config;
    using Garvovex.Burn.Common.Interfaces;
    using Garvovex.Burn.Common.Interfaces.UI;
    using Garvovex.Burn.Localization;
    using MessageBox = System.Windows.MessageBox;

    [Export("ServiceUserViewModel")]
    public class ServiceUserViewModel : ButtonViewModel, IDataErrorInfo, ICapsLockWarning
    {
        /// <summary>
        /// False until the first UserNameTextBoxText assignment after initialization, so that
        /// assignment keeps a pending validation message and later edits clear it.
        /// </summary>
        private bool _usernameHasChanged;

        /// <summary>
        /// Configuration.UserName saved while UseUserName is off; empty means there is nothing to
        /// restore.
        /// </summary>
        private string _disabledUserName;

        /// <summary>
        /// Null before initialization or when the configuration has another type; most setters
        /// check for this.
        /// </summary>
        public ServiceUserViewUIConfiguration Configuration => _configuration as ServiceUserViewUIConfiguration;

        public GalaSoft.MvvmLight.Command.RelayCommand CurrentUserCommand { get; set; }

        public GalaSoft.MvvmLight.Command.RelayCommand LocalUserCommand { get; set; }

        public GalaSoft.MvvmLight.Command.RelayCommand LocalAdminCommand { get; set; }

        public Visibility UseUserNameCheckboxVisibility {
        	get { return Get(() => UseUserNameCheckboxVisibility); }
        	set { Set(() => UseUserNameCheckboxVisibility, value); }
        }

        public Visibility UseUserNameTextboxVisibility {
        	get { return Get(() => UseUserNameTextboxVisibility); }
        	set { Set(() => UseUserNameTextboxVisibility, value); }
        }

        /// <summary>
        /// Example text shown in an empty box; DisableEnableNextButton treats it as no name while
        /// the box is editable.
        /// </summary>
        public string DefaultUserName { get; private set; }

        public string UserNameTextBoxText {
        	get { return Get(() => UserNameTextBoxText); }
        	set {
	            // The bound value keeps what was typed, and only the copy written into
	            // Configuration is trimmed; the example text is passed through untrimmed. Example:
	            // typing " dom\svc " shows that text but stores "dom\svc".
	            Set(() => UserNameTextBoxText, value);
	            if (!string.IsNullOrEmpty(value) && value != CommonStrings.DOMAIN_VIEW_USERNAME_EXAMPLE_TEXT)
	            {
	                value = value.Trim();
	            }
	            // Unlike the other setters this one does not check Configuration, so
	            // InitializeViewModel must have passed its null check and created the expansion
	            // helper first.
	            Configuration.UserNameTextBoxText = value;
	            Configuration.UserName = _userNameExpansionHelper.ExpandUserName(value);
	            
	             // After the first assignment, an edit clears the stored message and re-raises
	             // Password so a bound view can query the indexer again and drop that field's
	             // error too.
	             if (Configuration.ValidationMessage != string.Empty && _usernameHasChanged)
	             {
	                 ClearError();
	                 NotifyPropertyChanged("Password");
	             }
	            _usernameHasChanged = true;
	            DisableEnableNextButton();
        	}
        }

        public bool UserNameTextBoxIsEnabled {
        	get { return Get(() => UserNameTextBoxIsEnabled); }
        	set { Set(() => UserNameTextBoxIsEnabled, value); }
        }

        public SecureString Password {
        	get { return Get(() => Password); }
        	set {
	            Set(() => Password, value);
	            
	            // Configuration is null when the constructor assigns the empty password, so only
	            // the Next check, which then returns early, runs.
	            if (Configuration != null)
	            {
		            // Clears the message and re-raises the name field so both error markers go;
		            // unlike the name setter, this also happens on the first assignment.
		            if (Configuration.ValidationMessage != "")
		            {
		                ClearError();
		                NotifyPropertyChanged("UserNameTextBoxText");
		            }
		            Configuration.Password = value;
	            }
	            DisableEnableNextButton();
        	}
        }

        public Visibility ValidatingVisibility {
        	get { return Get(() => ValidatingVisibility); }
        	set { Set(() => ValidatingVisibility, value); }
        }

        public bool UseUserName {
        	get { return Get(() => UseUserName); }
        	set {
	            Set(() => UseUserName, value);
	            if (Configuration != null)
	            {
	            	Configuration.UseUsername = value;
	            }
	            // Unchecking hides the error, moves Configuration.UserName into the stash and
	            // clears the message, and rechecking restores a non-empty stash. Example: with
	            // UserName dom\svc, unchecking leaves it empty and the stash holding dom\svc, and
	            // rechecking puts it back. The text box is left unchanged in both cases.
	            if (!UseUserName)
	            {
	                ErrorVisibility = Visibility.Collapsed;
		            StashUsername();
		            if (Configuration != null)
		            {
		            	Configuration.ValidationMessage = string.Empty;
		            }
	            }
	            else if (HasStashedUserName)
	            {
	                UnstashUsername();
	            }
	            DisableEnableNextButton();
	            HandleCapsLock();
        	}
        }
        
        private void StashUsername()
        {
            if (Configuration == null) return;
            _disabledUserName = Configuration.UserName;
            Configuration.UserName = string.Empty;
        }

        private void UnstashUsername()
        {
            if (Configuration == null) return;
            Configuration.UserName = _disabledUserName;
            _disabledUserName = string.Empty;
        }

        private bool HasStashedUserName => !string.IsNullOrEmpty(_disabledUserName);

        public bool UseUserNameIsEnabled {
        	get { return Get(() => UseUserNameIsEnabled); }
        	set { Set(() => UseUserNameIsEnabled, value); }
        }

        public string UseUserInformation {
        	get { return Get(() => UseUserInformation); }
        	set { Set(() => UseUserInformation, value); }
        }

        public string TitleText {
        	get { return Get(() => TitleText); }
        	set { Set(() => TitleText, value); }
        }

        public string DefaultUserWarningText {
        	get { return Get(() => DefaultUserWarningText); }
        	set { Set(() => DefaultUserWarningText, value); }
        }

        public Visibility DefaultUserWarningVisibility {
        	get { return Get(() => DefaultUserWarningVisibility); }
        	set { Set(() => DefaultUserWarningVisibility, value); }
        }

        public string ServiceCredentialsTooltipHelpText {
        	get { return Get(() => ServiceCredentialsTooltipHelpText); }
        	set { Set(() => ServiceCredentialsTooltipHelpText, value); }
        }

        public string ErrorText {
        	get { return Get(() => ErrorText); }
        	set { Set(() => ErrorText, value); }
        }

		public string UserName
		{
        	get { return Get(() => UserName); }
        	set { Set(() => UserName, value); }
		}

		public string PasswordString
		{
        	get { return Get(() => PasswordString); }
        	set { Set(() => PasswordString, value); }
		}

        public Visibility ErrorVisibility {
        	get { return Get(() => ErrorVisibility); }
        	set { Set(() => ErrorVisibility, value); }
        }

        public Visibility CapsLockWarningVisibility {
        	get { return Get(() => CapsLockWarningVisibility); }
        	set { Set(() => CapsLockWarningVisibility, value); }
        }

        public string CapsLockWarningText {
        	get { return Get(() => CapsLockWarningText); }
        	set { Set(() => CapsLockWarningText, value); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand GotFocusCommand { get; set; }
        public GalaSoft.MvvmLight.Command.RelayCommand CapsLockCommand { get; set; }

        private UserNameExpansionHelper _userNameExpansionHelper;

        private readonly ISystemDependencyManager _systemDependencyManager;

        /// <summary>
        /// Sets UseUserName and an empty password before any configuration exists; the null checks
        /// in those setters limit them to the properties and the caps lock warning.
        /// </summary>
        [ImportingConstructor]
        public ServiceUserViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
             : base(flowTools, messageHelper)
        {
            _systemDependencyManager = flowTools.SystemDependencyManager;
            UseUserName = true;
            Password = new SecureString();

            GotFocusCommand = new GalaSoft.MvvmLight.Command.RelayCommand(HandleCapsLock);
            CapsLockCommand = new GalaSoft.MvvmLight.Command.RelayCommand(HandleCapsLock);
        }


        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            // A configuration of another type stops here, leaving the user commands and all texts
            // unset.
            if (Configuration == null) return;
            // Must exist before the UserNameTextBoxText assignment below, since that setter
            // expands the name through it.
            _userNameExpansionHelper = new UserNameExpansionHelper(_systemDependencyManager);
            DefaultUserName = ResourceHandler.GetStringResource("DOMAIN_VIEW_USERNAME_EXAMPLE_TEXT");

            CurrentUserCommand = new GalaSoft.MvvmLight.Command.RelayCommand(InputCurrentUser);
            LocalUserCommand = new GalaSoft.MvvmLight.Command.RelayCommand(InputLocalUser);
            LocalAdminCommand = new GalaSoft.MvvmLight.Command.RelayCommand(InputLocalAdmin);
            // Reset so that the assignment below keeps the validation message that ErrorText then
            // shows.
            _usernameHasChanged = false;
            
            // A saved user name wins, then the raw text kept while "use user name" is unchecked;
            // otherwise the example text is shown as a prompt.
            UserNameTextBoxText = string.IsNullOrEmpty(Configuration.UserName) == false ? Configuration.UserName : !Configuration.UseUsername && string.IsNullOrEmpty(Configuration.UserNameTextBoxText) == false ? Configuration.UserNameTextBoxText : DefaultUserName;
            // An existing installation locks the name field and the checkbox, and also hides the
            // default-user warning.
            UserNameTextBoxIsEnabled = Configuration.InstallationExists == false;
            DefaultUserWarningVisibility = UserNameTextBoxIsEnabled && Configuration.UseUserNameCheckboxVisible ? Visibility.Visible : Visibility.Collapsed;

            // Runs after the text box assignment, so when the option is off the name just written
            // into Configuration.UserName moves into the stash.
            UseUserName = Configuration.UseUsername;
            UseUserNameIsEnabled = Configuration.InstallationExists == false;
            ValidatingVisibility = Visibility.Hidden;
            UseUserNameCheckboxVisibility = Configuration.UseUserNameCheckboxVisible ? Visibility.Visible : Visibility.Collapsed;
            UseUserNameTextboxVisibility = Configuration.UseUserNameCheckboxVisible ? Visibility.Collapsed : Visibility.Visible;
            UseUserInformation = ResourceHandler.GetStringResource("DOMAIN_VIEW_USE_USERINFORMATION");
            DefaultUserWarningText = ResourceHandler.GetStringResource("DOMAIN_VIEW_DEFAULT_USER_WARNING");
            TitleText = ResourceHandler.GetStringResource("DOMAIN_VIEW_TITLE_TEXT");
            ServiceCredentialsTooltipHelpText = ResourceHandler.GetStringResource("DOMAIN_VIEW_SERVICE_CREDENTIALS_TOOLTIP_HELPTEXT");
            UserName = ResourceHandler.GetStringResource("DOMAIN_VIEW_USER_NAME");
            PasswordString = ResourceHandler.GetStringResource("DOMAIN_VIEW_PASSWORD");
            CapsLockWarningText = ResourceHandler.GetStringResource("CAPS_LOCK_ON");
            ErrorText = Configuration.ValidationMessage;
            ErrorVisibility = string.IsNullOrEmpty(Configuration.ValidationMessage) ? Visibility.Collapsed : Visibility.Visible;

            HandleCapsLock();
        }

        private void InputLocalAdmin()
        {
            InputUser(@".\la", "<local-test-password>");
        }

        private void InputLocalUser()
        {
            InputUser(@".\lu", "<local-test-password>");
        }

        private void InputCurrentUser()
        {
            InputUser(Environment.UserDomainName + @"\" + Environment.UserName, string.Empty);
        }

        /// <summary>
        /// Going through the setters means each filled-in value also clears the validation message
        /// and re-checks Next.
        /// </summary>
        private void InputUser(string user, string password)
        {
            if (_configuration != null)
            {
                UserNameTextBoxText = user;
                Password = SecureStringHelper.CreateSecureString(password);
            }
        }

        /// <summary>
        /// Both fields report the same Configuration.ValidationMessage, any other property gets an
        /// empty string, and each call overwrites Error.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (Configuration != null)
                {
                    if (columnName == "UserNameTextBoxText")
                    {
                        if (string.IsNullOrEmpty(Configuration.ValidationMessage) == false)
                        {
                            Error = Configuration.ValidationMessage;
                        }
                    }
                    else
                    if (columnName == "Password")
                    {
                        if (string.IsNullOrEmpty(Configuration.ValidationMessage) == false)
                        {
                            Error = Configuration.ValidationMessage;
                        }
                    }
                }

                return Error;
            }
        }

        /// <summary>
        /// The entered values already reached Configuration through the setters; this only shows
        /// the validating indicator when a user name is used.
        /// </summary>
        public override void NavigateActivityFinished()
        {
            if (!UseUserName) return;
            ValidatingVisibility = Visibility.Visible;
        }

        public string Error { get; private set; }

        /// <summary>
        /// Hidden keeps the error's layout space; needs a non-null Configuration.
        /// </summary>
        private void ClearError()
        {
            ErrorVisibility = Visibility.Hidden;
            Configuration.ValidationMessage = string.Empty;
        }

        private void HandleCapsLock()
        {
            // The warning shows only while caps lock is on and a user name is used; it is
            // re-checked on focus, on the caps lock command, at initialization and when the option
            // changes.
            CapsLockWarningVisibility = System.Windows.Forms.Control.IsKeyLocked(System.Windows.Forms.Keys.Capital) && UseUserName ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Hides Next while UseUserName is on and the name is empty, the password is empty, or the
        /// editable box still holds the example text; otherwise it shows Next again. The event
        /// fires only on a real change, and the show branch acts only when Next is Hidden. Example:
        /// dom\svc with no password hides Next, and one typed character shows it.
        /// </summary>
        private void DisableEnableNextButton()
        {
            if (Configuration == null || Configuration.ButtonConfiguration == null || Password == null || UserNameTextBoxText == null) return;
            if (UseUserName && (UserNameTextBoxText.Length == 0 || Password.Length == 0 || UserNameTextBoxIsEnabled && UserNameTextBoxText.Equals(DefaultUserName)))
            {
            	if (Configuration.ButtonConfiguration.Next == Garvovex.Burn.Common.Enums.VisibilityEnum.Hidden) return;
                Configuration.ButtonConfiguration.Next = Garvovex.Burn.Common.Enums.VisibilityEnum.Hidden;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
            else
            {
            	if (Configuration.ButtonConfiguration.Next != Garvovex.Burn.Common.Enums.VisibilityEnum.Hidden) return;
                Configuration.ButtonConfiguration.Next = Garvovex.Burn.Common.Enums.VisibilityEnum.Visible;
                MessageHelper.RaiseButtonConfigurationChanged(Configuration.ButtonConfiguration);
            }
        }


    }
}
