namespace QvWebStorageProviderConnectorPackage.Services
{
    using System.Configuration;
    using System.IO;
    using Garvovex.Connectors.SDK.Common.Commands;
    using Garvovex.Connectors.SDK.Common.Services;
    using Garvovex.Connectors.SDK.Common.Source;

    /// <summary>
    /// Abstract class associate with interacting with the web storage provider (File_)
    /// </summary>
    public abstract class StorageProviderBase : IFileStorageProvider
    {
        /// <summary>
        /// Caches the configuration read; stays null until a value is found in the settings.
        /// </summary>
        private bool? isCachingEnabled;

        /// <summary>
        /// Gets the directory information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="location">The location.</param>
        /// <param name="id">The id.</param>
        /// <returns>Directory information for to specified location</returns>
        public abstract DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection connection, string location, string id);

        /// <summary>
        /// Gets the file information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>File information for the specified file</returns>
        public abstract FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection connection, string filePath);

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="destinationStream">The destination stream.</param>
        public abstract void DownloadFile(ICommandContext commandContext, ISourceConnection connection, string filePath, Stream destinationStream);

        /// <summary>
        /// Initializes a new instance of the <see cref="StorageProviderBase"/> class.
        /// </summary>
        public StorageProviderBase()
        {
        }

        /// <summary>
        /// Initializes the client cache.
        /// </summary>
        protected void InitializeClientCache()
        {
        }

        /// <summary>
        /// Formats the file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>normalized file path</returns>
        protected string FormatFilePath(string filePath)
        {
            // Only backslashes change; "\a\b" becomes "/a/b", and a leading slash is not added
            // here. A null path throws.
            return filePath.Replace('\\', '/');
        }

        /// <summary>
        /// Formats the client path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>normalized path for the QVW client specific format</returns>
        protected string FormatClientPath(string path)
        {
            // Null, empty and whitespace paths come back unchanged.
            if (string.IsNullOrWhiteSpace(path))
            {
                return path;
            }

            // "a/b" becomes "\a\b"; a path already starting with a backslash gets none added.
            var returnPath = path.Replace('/', '\\');
            if (!returnPath.StartsWith("\\"))
            {
                returnPath = "\\" + returnPath;
            }

            return returnPath;
        }

        /// <summary>
        /// Gets the cached object.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="connection">The connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="id">The id.</param>
        /// <returns>The cached file for the specified file path.</returns>
        protected object GetCachedObject(ICommandContext commandContext, ISourceConnection connection, string filePath, out string id)
        {
            // Always reports a miss: empty id and null contents.
            id = string.Empty;
            return null;
        }

        /// <summary>
        /// Gets a value indicating whether [caching is enabled].
        /// </summary>
        /// <value>
        /// <c>true</c> if [caching is enabled]; otherwise, <c>false</c>.
        /// </value>
        protected bool IsCachingEnabled
        {
            get
            {
                if (!this.isCachingEnabled.HasValue)
                {
                    var enableCaching = ConfigurationManager.AppSettings.Get("EnableFileCaching");
                    // A missing setting is not stored, so the settings are read again on each call
                    // until a value appears.
                    if (string.IsNullOrEmpty(enableCaching))
                    {
                        return false;
                    }

                    // Only "True", in any case, enables caching; any other text disables it and is
                    // remembered.
                    this.isCachingEnabled = enableCaching.Equals("True", System.StringComparison.InvariantCultureIgnoreCase);
                }

                return this.isCachingEnabled.Value;
            }
        }
    }
}
