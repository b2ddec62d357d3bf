/*
 * Backs the uninstall confirmation page and keeps its options in step with a
 * ReadyToUninstallUiConfig. InitializeViewModel fills the display texts from resources and the
 * config, then copies the config's flags into bound properties. The RemoveEverything and
 * RemoveClientCertificates setters write each change back to the config. RemoveEverything also
 * recomputes whether the client certificate checkbox shows. Validation goes through the
 * IDataErrorInfo indexer, which reports the config's ValidationMessage; ClearError empties that
 * message and raises a Password change so bindings read the indexer again.
 */
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq.Expressions;
using System.Security;
using Garvovex.Burn.Common.Config;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.UI.Common.ViewModels
{
    [Export("ReadyToUninstallViewModel")]
    public class ReadyToUninstallViewModel : GeneralInformationViewModel, IDataErrorInfo
    {
        public bool RemoveEverything
        {
            get { return Get(() => RemoveEverything); }
            // Reads ReadyToUninstallUiConfig without a null check, so a ReadyToUninstallUiConfig
            // must already be in place before this setter runs.
            set
            {
                // Unchecking the option drops any pending validation message before the new value
                // is stored.
                if (!value)
                {
                    ClearError();
                }

                ReadyToUninstallUiConfig.RemoveEverything = value;
                Set(() => RemoveEverything, value);
                // Runs after Set because the visibility rule reads RemoveEverything back through
                // Get and must see the new value.
                SetIsClientCertificateCheckboxVisible();
            }
        }

        public bool IsRemoveEverythingVisible
        {
            get { return Get(() => IsRemoveEverythingVisible); }
            set { Set(() => IsRemoveEverythingVisible, value); }
        }

        public bool IsClientCertificateCheckboxVisible
        {
            get { return Get(() => IsClientCertificateCheckboxVisible); }
            set { Set(() => IsClientCertificateCheckboxVisible, value); }
        }

        public bool RemoveClientCertificates
        {
            get { return Get(() => RemoveClientCertificates); }
            set
            {
                // Unchecking removes any pending validation message, as the RemoveEverything
                // setter does.
                if (!value)
                {
                    ClearError();
                }

                ReadyToUninstallUiConfig.RemoveClientCertificate = value;
                Set(() => RemoveClientCertificates, value);
            }
        }

        public SecureString Password
        {
            get { return Get(() => Password); }
            // Both branches raise a Password change, one directly and one through ClearError, so
            // the Password binding is refreshed whether or not a config exists.
            set
            {
                Set(() => Password, value);
                if (ReadyToUninstallUiConfig != null)
                {
                    ReadyToUninstallUiConfig.CurrentServicePassword = value;
                    ClearError();
                }
                else
                {
                    NotifyPropertyChanged("Password");
                }
            }
        }

        public bool HasValidationError
        {
            get { return Get(() => HasValidationError); }
            set { Set(() => HasValidationError, value); }
        }

        public string ValidationErrorText
        {
            get { return Get(() => ValidationErrorText); }
            set { Set(() => ValidationErrorText, value); }
        }

        public string ReadyToUninstallServiceUserText
        {
            get { return Get(() => ReadyToUninstallServiceUserText); }
            set { Set(() => ReadyToUninstallServiceUserText, value); }
        }

        public string RemoveEverythingText
        {
            get { return Get(() => RemoveEverythingText); }
            set { Set(() => RemoveEverythingText, value); }
        }

        public string RemoveEverythingHelpText
        {
            get { return Get(() => RemoveEverythingHelpText); }
            set { Set(() => RemoveEverythingHelpText, value); }
        }

        public string DataFolderWarningText
        {
            get { return Get(() => DataFolderWarningText); }
            set { Set(() => DataFolderWarningText, value); }
        }

        public string CustomDatabaseWarningText
        {
            get { return Get(() => CustomDatabaseWarningText); }
            set { Set(() => CustomDatabaseWarningText, value); }
        }

        public bool CustomDatabaseWarningVisible
        {
            get { return Get(() => CustomDatabaseWarningVisible); }
            set { Set(() => CustomDatabaseWarningVisible, value); }
        }

        public string ClientCertificateCheckboxText
        {
            get { return Get(() => ClientCertificateCheckboxText); }
            set { Set(() => ClientCertificateCheckboxText, value); }
        }

        /// <summary>
        /// The "as" cast yields null when the configuration is of another type; Password and the
        /// indexer guard against that, but the other members that use this property do not.
        /// </summary>
        public ReadyToUninstallUiConfig ReadyToUninstallUiConfig
        {
            get { return _configuration as ReadyToUninstallUiConfig; }
        }

        [ImportingConstructor]
        public ReadyToUninstallViewModel(IFlowTools flowTools, IMessageHelper messageHelper)
            : base(flowTools, messageHelper)
        {
        }

        public override void InitializeViewModel(IUiConfig configuration)
        {
            base.InitializeViewModel(configuration);

            ReadyToUninstallServiceUserText = string.Format(ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_SERVICE_USER"), ReadyToUninstallUiConfig.CurrentServiceUserName);
            // Picks the impersonation wording under the same rule that shows the certificate
            // checkbox. For example, a service user name of "svc" with CurrentUserIsServiceUser
            // false gives the impersonation text.
            RemoveEverythingText = ShouldImpersonate() ? string.Format(ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_REMOVE_EVERYTHING_IMPERSONATE"),
                                             ReadyToUninstallUiConfig.ProductConfig.ProductName)
                                       : string.Format(ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_REMOVE_EVERYTHING"), ReadyToUninstallUiConfig.ProductConfig.ProductName);
            RemoveEverythingHelpText = ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_REMOVE_EVERYTHING_HELP");
            DataFolderWarningText = string.Format(ResourceHandler.GetStringResource("READY_TO_REMOVE_WARNING_SENSE_FOLDER"), ((IProductConfig)configuration).ProductConfig.ProductName);

            CustomDatabaseWarningText = ReadyToUninstallUiConfig.CustomDatabaseOutsideProgramDataWarningText;
            CustomDatabaseWarningVisible = ReadyToUninstallUiConfig.CustomDatabaseOutsideProgramData;

            ClientCertificateCheckboxText = ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_CLIENT_CERTIFICATE_CHECKBOX");
            ValidationErrorText = ResourceHandler.GetStringResource("READY_TO_UNINSTALL_VIEW_CLIENT_CERTIFICATE_VALIDATION_ERROR");

            // Assigning through the property also writes the value back to the config and
            // recomputes checkbox visibility; a false value clears the validation message as well.
            RemoveEverything = ReadyToUninstallUiConfig.RemoveEverything;
            SetIsClientCertificateCheckboxVisible();

            IsRemoveEverythingVisible = ReadyToUninstallUiConfig.IsRemoveEverythingVisible;

            // Runs last; when the stored value is false, the setter clears any validation message
            // already in the config.
            RemoveClientCertificates = ReadyToUninstallUiConfig.RemoveClientCertificate;
        }

        /// <summary>
        /// Both conditions must hold: the user must have chosen to remove everything, and
        /// ShouldImpersonate must be true.
        /// </summary>
        private void SetIsClientCertificateCheckboxVisible()
        {
            // We should only show the checkbox if we are impersonating uninstall of the service user.
            IsClientCertificateCheckboxVisible = RemoveEverything && ShouldImpersonate();
        }

        /// <summary>
        /// True only when a service user name is known and the current user is not that user. An
        /// empty or null name gives false, whatever the other flag holds.
        /// </summary>
        private bool ShouldImpersonate()
        {
            return !string.IsNullOrEmpty(ReadyToUninstallUiConfig.CurrentServiceUserName) && !ReadyToUninstallUiConfig.CurrentUserIsServiceUser;
        }

        /// <summary>
        /// Ignores columnName, so every bound property gets the same message. Reading it also
        /// updates Error and HasValidationError as side effects.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                Error = string.Empty;
                if (!string.IsNullOrEmpty(ReadyToUninstallUiConfig?.ValidationMessage))
                {
                    Error = ReadyToUninstallUiConfig.ValidationMessage;
                }

                HasValidationError = !string.IsNullOrEmpty(Error);

                return Error;
            }
        }

        public string Error { get; private set; }

        /// <summary>
        /// Raising a Password change makes any binding that validates through IDataErrorInfo read
        /// the indexer again, which now returns an empty string.
        /// </summary>
        private void ClearError()
        {
            HasValidationError = false;
            ReadyToUninstallUiConfig.ValidationMessage = string.Empty;
            NotifyPropertyChanged("Password");
        }
    }
}
