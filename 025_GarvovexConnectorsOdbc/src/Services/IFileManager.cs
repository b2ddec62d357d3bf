using System.Collections.Generic;

namespace Garvovex.Connectors.Odbc.Services
{
    public interface IFileManager
    {
        /// <summary>
        /// Adds a file to be tracked and cleaned.
        /// </summary>
        /// <param name="fileContent">A content identifying the file.</param>
        /// <returns>full path of the file that should be used by the code in QVWriter.
        /// The path can be folder + filename or whatever is neccessary to identity the file
        /// on the disk.
        /// </returns>
        string AddFile(FileContent fileContent);

        /// <summary>
        /// Tracks a group of files placed together and returns the folder path.
        /// </summary>
        string AddFolder(IList<FileContent> files);

        /// <summary>
        /// The hoster receives this manager through SetupFileManager so its files get tracked.
        /// </summary>
        void StartTracking(IFileManagerHoster connectionProperties);
        /// <summary>
        /// Applies the action on all files added.
        /// </summary>
        void Release();

        /// <summary>
        /// Number of files and folders currently tracked.
        /// </summary>
        int TrackCount { get; }
    }

    /// <summary>
    /// Implemented by objects that need a file manager handed to them.
    /// </summary>
    public interface IFileManagerHoster
    { 
        void SetupFileManager(IFileManager fileManager);
    }
}
