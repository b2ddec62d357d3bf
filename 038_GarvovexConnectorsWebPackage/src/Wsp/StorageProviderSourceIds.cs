/*
 * Holds the source id strings of the storage provider connectors as compile-time constants that
 * callers can compare or switch on. Each value is File_ followed by a connector name.
 */
namespace Garvovex.Connectors.WebPackage.Wsp
{
    public static class StorageProviderSourceIds
    {
        public const string AmazonS3 = "File_AmazonS3Connector";
        public const string AzureStorage = "File_AzureStorageConnector";
        public const string Dropbox = "File_DropboxConnector";
        public const string FileTransfer = "File_FileTransferConnector";
        public const string GoogleCloudStorage = "File_GoogleCloudStorageConnector";
        public const string GoogleDrive = "File_GoogleDriveConnector";
        /// <summary>
        /// Only this id carries a V2 suffix.
        /// </summary>
        public const string OneDriveV2 = "File_OneDriveConnectorV2";
        public const string Office365 = "File_Office365Connector";
        public const string Reference = "File_ReferenceConnector";
    }
}
