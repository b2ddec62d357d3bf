namespace Garvovex.Connectors.SDK.Common.Utilities
{
    /// <summary>
    /// Tells the sources a file hosting provider (a web storage provider) serves: their ids are the
    /// provider's connector id with the file source prefix, e.g. "File_DropboxConnector".
    /// </summary>
    public class FileHostingProviderResolver
    {
        public const string FileSourcePrefix = "File_";

        public virtual bool IsFileHostingProvider(string dataSourceId)
        {
            return dataSourceId != null && dataSourceId.StartsWith(FileSourcePrefix, System.StringComparison.Ordinal);
        }
    }
}
