namespace QvWebStorageProviderConnectorPackage.Services
{
    using System;
    using System.Configuration;
    using System.IO;
    using System.Reflection;
    using Garvovex.Connectors.SDK.Common.Commands;
    using Garvovex.Connectors.SDK.Common.Source;
    using Garvovex.Connectors.WebPackage.QWC;

    /// <summary>
    /// Mock storage provider for DropBox (only used for development purposes)
    /// </summary>
    public class MockStorageProvider : StorageProviderBase
    {
        /// <summary>
        /// Gets the directory information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="location">The location.</param>
        /// <param name="idNotUsed">The identifier not used.</param>
        /// <returns>Directory information for to specified location</returns>
        public override DirectoryInformation GetDirectoryInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string location, string idNotUsed)
        {
            // Serves listings from a local folder in place of the cloud service; the connection
            // and id arguments are not used here.
            var directoryInfo = new DirectoryInformation();

            var contentFolderInfo = this.GetFileContentPath();
            var basePath = contentFolderInfo.FullName;

            // An empty or whitespace location lists the content root itself.
            if (!string.IsNullOrWhiteSpace(location))
            {
                // Combine the desire folder path with the virtual location provided
                var relativeLocation = location.TrimStart(new char[] { '\\', '/' });
                // Leading slashes are stripped first because Path.Combine returns the second
                // argument unchanged when it is rooted, which would discard the base folder.
                contentFolderInfo = new DirectoryInfo(Path.Combine(contentFolderInfo.FullName, relativeLocation));
                // The combined path is resolved before the check, so a location such as "..\x"
                // that climbs above the content root is rejected as not found.
                if (!this.IsWithinFolder(basePath, contentFolderInfo.FullName))
                {
                    throw new DirectoryNotFoundException("The location does not exist for this mock storage:" + location);
                }
            }

            // Get folder items
            foreach (var folder in contentFolderInfo.GetDirectories())
            {
                // Folder paths are handed back relative to the content root with a leading
                // backslash, so they can be passed straight back in as a location.
                var folderInfo = new FolderItemInfo(folder.Name, this.GetRelativePath(basePath, folder.FullName));
                directoryInfo.Folders.Add(folderInfo);
            }

            // Get file items
            foreach (var file in contentFolderInfo.GetFiles())
            {
                // Files carry only their name; size and id come from GetFileInfo.
                directoryInfo.Files.Add(new NamedItem(file.Name));
            }

            return directoryInfo;
        }

        /// <summary>
        /// Gets the file information.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>File information for the specified file</returns>
        public override FileInformation GetFileInfo(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath)
        {
            // A fresh id is made on every call, so the same file never reports a stable id across
            // calls.
            var id = Guid.NewGuid().ToString();

            // Get the folder where the content files are resident
            var basePath = this.GetFileContentPath();
            var fileInfo = this.GetLocalPath(basePath, filePath);
            return new FileInformation(id, fileInfo.Name, fileInfo.Length);
        }

        /// <summary>
        /// Downloads the file.
        /// </summary>
        /// <param name="commandContext">The command context.</param>
        /// <param name="sourceConnection">The source connection.</param>
        /// <param name="filePath">The file path.</param>
        /// <param name="destinationStream">The destination stream.</param>
        public override void DownloadFile(ICommandContext commandContext, ISourceConnection sourceConnection, string filePath, Stream destinationStream)
        {
            // Get the folder where the content files are resident
            var basePath = this.GetFileContentPath();
            var fileInfo = this.GetLocalPath(basePath, filePath);

            // Copy the file over to the destination stream
            destinationStream.Write(File.ReadAllBytes(fileInfo.FullName), 0, (int)fileInfo.Length);
        }

        /// <summary>
        /// Gets the source id.
        /// </summary>
        /// <param name="sourceConnection">The source connection.</param>
        /// <returns>Associated source ID for the configured Dropbox connector</returns>
        private string GetSourceId(ISourceConnection sourceConnection)
        {
            return QwcIntegratedHelpers.GetSourceId("File_DropboxConnector", sourceConnection.ConnectionProperties as Garvovex.Connectors.SDK.Common.DataContracts.ConnectionProperties);
        }

        /// <summary>
        /// Gets the file content path.
        /// </summary>
        /// <returns>Directory information for location of the file/folder resources being mocked</returns>
        /// <exception cref="System.IO.DirectoryNotFoundException">The location for the storage provider does not exist</exception>
        private DirectoryInfo GetFileContentPath()
        {
            DirectoryInfo contentDirectoryInfo = null;

            // A configured path is used only when it is set and exists; otherwise the fallback is
            // the "Connectors\MockStorageProvider" folder beside the executing assembly.
            var customPath = ConfigurationManager.AppSettings.Get("MockStorageProviderContentPath");
            if (string.IsNullOrWhiteSpace(customPath) || !Directory.Exists(customPath))
            {
                contentDirectoryInfo = new DirectoryInfo(Path.Combine(Path.Combine(new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName, "Connectors"), "MockStorageProvider"));
            }
            else
            {
                contentDirectoryInfo = new DirectoryInfo(customPath);
            }

            // Only the fallback folder can reach this check missing, since a custom path was
            // already tested with Directory.Exists.
            if (!contentDirectoryInfo.Exists)
            {
                DirectoryNotFoundException fileException = new DirectoryNotFoundException("The location for the storage provider does not exist:" + contentDirectoryInfo.FullName);
                throw fileException;
            }

            return contentDirectoryInfo;
        }

        /// <summary>
        /// Gets the relative path.
        /// </summary>
        /// <param name="rootpath">The rootpath.</param>
        /// <param name="location">The location.</param>
        /// <returns>The relative path</returns>
        private string GetRelativePath(string rootpath, string location)
        {
            // Assumes location starts with rootpath; for root "C:\data" and location "C:\data\a\b"
            // the result is "\\" + "\a\b", giving "\\a\b" with a doubled leading backslash.
            return "\\" + location.Substring(rootpath.Length);
        }

        /// <summary>
        /// Gets the local path.
        /// </summary>
        /// <param name="sourceFolderDirectoryInfo">The source folder directory information.</param>
        /// <param name="filePath">The file path.</param>
        /// <returns>Local file system path to the resource being mocked</returns>
        /// <exception cref="System.IO.FileNotFoundException">The file does not exist for this mock storage</exception>
        private FileInfo GetLocalPath(DirectoryInfo sourceFolderDirectoryInfo, string filePath)
        {
            // FormatClientPath turns forward slashes into backslashes and adds a leading one;
            // trimming it again keeps Path.Combine from treating the path as rooted.
            var server_filePath = this.FormatClientPath(filePath).TrimStart(new char[] { '\\' });
            var fileInfo = new FileInfo(Path.Combine(sourceFolderDirectoryInfo.FullName, server_filePath));
            // Escaping the root is reported as the same FileNotFoundException as a missing file,
            // so callers cannot tell the two apart.
            if (!this.IsWithinFolder(sourceFolderDirectoryInfo.FullName, fileInfo.FullName))
            {
                throw new FileNotFoundException("The file does not exist for this mock storage", filePath);
            }

            if (!fileInfo.Exists)
            {
                var fileException = new FileNotFoundException("The file does not exist for this mock storage", fileInfo.FullName);
                throw fileException;
            }

            return fileInfo;
        }

        /// <summary>
        /// Determines whether a full path lies within the given root folder.
        /// </summary>
        /// <param name="rootPath">The root folder path.</param>
        /// <param name="fullPath">The full path to test.</param>
        /// <returns><c>true</c> if the path is the root folder or lies below it</returns>
        private bool IsWithinFolder(string rootPath, string fullPath)
        {
            var separators = new char[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // Trailing separators are trimmed so "C:\data\" and "C:\data" compare equal.
            var root = Path.GetFullPath(rootPath).TrimEnd(separators);
            var candidate = Path.GetFullPath(fullPath).TrimEnd(separators);
            // Appending the separator before StartsWith stops a sibling such as "C:\data2"
            // matching root "C:\data"; comparison ignores case as Windows paths do.
            return candidate.Equals(root, StringComparison.OrdinalIgnoreCase)
                || candidate.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
