/*
 * Holds the prefixed source-type ids the package compares against, plus the same names without the
 * prefix.
 */
namespace QvWebStorageProviderConnectorPackage
{
    /// <summary>
    /// This class stores available Source || connector IDs
    /// </summary>
    public static class StorageProviderSourceIds
    {
        public const string AmazonS3 = "File_AmazonConnector";

        public const string Dropbox = "File_DropboxConnector";

        public const string FileTransfer = "File_FileTransferConnector";

        public const string OneDrive = "File_OneDriveConnectorV2";
        
        public const string GoogleDrive = "File_GoogleDriveConnector";

        /// <summary>
        /// Matched by the mock short-circuits for the authentication URL, the token and the
        /// connection test.
        /// </summary>
        public const string MockStorage = "File_MockStorageConnector";

        /// <summary>
        /// Each entry equals one constant above with "File_" removed, which is the form
        /// GetRedirectSourceId produces.
        /// </summary>
        public static readonly string[] FileStorageSources = new[] { "AmazonConnector", "DropboxConnector", "FileTransferConnector", "OneDriveConnectorV2", "GoogleDriveConnector", "MockStorageConnector"};
    }
}
