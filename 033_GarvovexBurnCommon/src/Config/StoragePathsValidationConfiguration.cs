/*
 * Collects one validation message per storage folder and reports whether any of them holds an
 * error.
 */
namespace Garvovex.Burn.Common.Config
{
    public class StoragePathsValidationConfiguration
    {
        public string RootFolderValidationMessage { get; set; }
        public string StaticContentFolderValidationMessage { get; set; }
        public string ArchivedLogsFolderValidationMessage { get; set; }
        public string AppsFolderValidationMessage { get; set; }
        public string SharedFolderValidationMessage { get; set; }

        /// <summary>
        /// A message counts as an error when it is neither null nor empty, so whitespace alone
        /// counts: AppsFolderValidationMessage set to a single space gives true, while all five
        /// null gives false.
        /// </summary>
        public bool HasError()
        {
            return !string.IsNullOrEmpty(RootFolderValidationMessage) ||
                   !string.IsNullOrEmpty(StaticContentFolderValidationMessage) ||
                   !string.IsNullOrEmpty(ArchivedLogsFolderValidationMessage) ||
                   !string.IsNullOrEmpty(AppsFolderValidationMessage) ||
                   !string.IsNullOrEmpty(SharedFolderValidationMessage);
        }
    }
}
