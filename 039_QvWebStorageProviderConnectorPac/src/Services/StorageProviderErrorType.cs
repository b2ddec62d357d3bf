/*
 * Error categories for storage-provider operations; None means no error occurred.
 */
namespace QvWebStorageProviderConnectorPackage.Services
{
    public enum StorageProviderErrorType
    {
        None,
        DirectoryNotFound,
        FileNotFound,
        Unknown
    }
}
