using System.Security;
using Garvovex.Burn.Common.Entities;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// State for the service account page.
    /// </summary>
    public class ServiceUserUiConfig : BaseUiConfig
    {
        public ServiceUserUiConfig(bool installationExists, ProductConfig productConfig, ExistingSetupEntity existingSetup) : base(productConfig, existingSetup)
        {
            // Tells whether the page is working on an existing installation rather than a new one.
            InstallationExists = installationExists;
        }

        /// <summary>
        /// Whether to use a username or not.
        /// </summary>
        public bool UseUsername { get; set; }
        /// <summary>
        /// The username to use for the service user.
        /// </summary>
        public string UserName { get; set; }

        public SecureString Password { get; set; }

        public string ValidationMessage { get; set; }

        public string UserNameTextBoxText { get; set; }

        public bool InstallationExists { get; set; }
        public string AdminUserErrorMessage { get; set; }

    }
}
