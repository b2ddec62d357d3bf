using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the uninstall confirmation page.
    /// </summary>
    public class ReadyToUninstallUiConfig : GeneralInfoUiConfig
    {
        private readonly ProgressResults _progressResults;
        private bool _removeEverything;

        /// <summary>
        /// progressResults must not be null, because setting RemoveEverything writes through to it.
        /// </summary>
        public ReadyToUninstallUiConfig(ProductConfig productConfig, ExistingSetupEntity existingSetup, ProgressResults progressResults) : base(productConfig, existingSetup)
        {
            _progressResults = progressResults;
            // Setting the property here rather than the field also resets UninstallCleanup in the
            // shared results.
            RemoveEverything = false;
            // The remove everything option is offered only for the server product.
            IsRemoveEverythingVisible = productConfig.Product == ProductEnum.Server;
            RemoveClientCertificate = false;
            CurrentServiceUserName = string.Empty;
            CurrentUserName = string.Empty;
            ValidationMessage = string.Empty;
            CurrentUserIsServiceUser = false;
            CustomDatabaseOutsideProgramData = false;
            CustomDatabaseOutsideProgramDataWarningText = string.Empty;
        }

        /// <summary>
        /// Validation message shown to the user.
        /// </summary>
        public string ValidationMessage { get; set; }

        /// <summary>
        /// Gets the service user.
        /// </summary>
        /// <value>Service user.</value>
        public string CurrentServiceUserName { get; set; }

        /// <summary>
        /// Returns the current user
        /// </summary>
        public string CurrentUserName { get; set; }

        /// <summary>
        /// If true, the user wants to remove everything.
        /// </summary>
        public bool RemoveEverything
        {
            get
            {
                return _removeEverything;
            }
            set
            {
                _removeEverything = value;
                // The choice is mirrored into the progress results so the uninstall step can see
                // it without this page.
                _progressResults.UninstallCleanup = RemoveEverything;
            }
        }

        /// <summary>
        /// If true, the remove everything checkbox is visible
        /// </summary>
        public bool IsRemoveEverythingVisible { get; set; }

        /// <summary>
        /// Whether or not the user wishes to remove the client certificates
        /// </summary>
        public bool RemoveClientCertificate { get; set; }
        /// <summary>
        /// Gets or sets the current service password.
        /// </summary>
        /// <value>The current service password.</value>
        public SecureString CurrentServicePassword { get; set; }

        /// <summary>
        /// Is current user the service user
        /// </summary>
        public bool CurrentUserIsServiceUser { get; set; }

        public bool CustomDatabaseOutsideProgramData { get; set; }

        public string CustomDatabaseOutsideProgramDataWarningText { get; set; }
    }
}
