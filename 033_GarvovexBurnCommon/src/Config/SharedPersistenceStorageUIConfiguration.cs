using System.Security;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Config
{
    /// <summary>
    /// Shared persistence storage page: the share and its folders, with the validation of each.
    /// </summary>
    public class SharedPersistenceStorageUIConfiguration : BaseViewConfiguration
    {
        public SharedPersistenceStorageUIConfiguration(IResourceHandler resourceHandler, ProductConfiguration productConfiguration, ExistingSetupEntity existingSetup)
            : base(resourceHandler, productConfiguration, existingSetup)
        {
            // Created here so the page can fill it without a null check.
            StoragePathsValidationConfiguration = new StoragePathsValidationConfiguration();
        }

        /// <summary>
        /// Each folder has its own path, checked flag and message; the checked flags start false.
        /// </summary>
        public string RootFolder { get; set; }
        public string RootFolderValidationMessage { get; set; }
        public string AppsRootFolder { get; set; }
        public bool AppsFolderChecked { get; set; }
        public string AppsFolderValidationMessage { get; set; }
        public string ArchivedLogsRootFolder { get; set; }
        public bool ArchivedLogsFolderChecked { get; set; }
        public string ArchivedLogsFolderValidationMessage { get; set; }
        public string StaticContentRootFolder { get; set; }
        public bool StaticContentFolderChecked { get; set; }
        public string StaticContentFolderValidationMessage { get; set; }
        public string UserName { get; set; }
        public SecureString Password { get; set; }
        public StoragePathsValidationConfiguration StoragePathsValidationConfiguration { get; set; }
    }
}
