using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Service user page; on an existing installation the user is kept.
    /// </summary>
    public class ServiceUserViewUIConfiguration : BaseViewConfiguration
    {
        public ServiceUserViewUIConfiguration(IResourceHandler resourceHandler, bool installationExists, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            InstallationExists = installationExists;
            // The use-username checkbox shows by default, while UseUsername itself still starts
            // false.
            UseUserNameCheckboxVisible = true;
        }

        public bool InstallationExists { get; set; }
        public bool UseUserNameCheckboxVisible { get; set; }
        public bool UseUsername { get; set; }
        public string UserName { get; set; }
        public string UserNameTextBoxText { get; set; }
        public SecureString Password { get; set; }
        public string ValidationMessage { get; set; }
    }
}
