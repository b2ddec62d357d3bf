/*
 * Classifies a storage provider failure; the default, zero, is None.
 */
namespace Garvovex.Connectors.WebPackage.Wsp.StorageProviders
{
    public enum StorageProviderErrorType
    {
        None = 0,
        DirectoryNotFound = 1,
        FileNotFound = 2,
        Unknown = 3,
    }
}
