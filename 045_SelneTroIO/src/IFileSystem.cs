using System.IO;

namespace SelneTro.IO
{
    /// <summary>
    /// File operations, behind an interface so that callers can be given another file system.
    /// </summary>
    public interface IFileSystem
    {
        bool FileExists(string path);

        /// <summary>
        /// Deletes the file; with throwOnError false a failure is swallowed.
        /// </summary>
        void FileDelete(string path, bool throwOnError);

        FileInfo GetFileInfo(string path);

        FileWriter OpenWrite(string path, FileMode mode);

        FileWriter OpenWrite(string path, int bufferSize, FileMode mode);
    }
}
