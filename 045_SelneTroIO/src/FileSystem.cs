using System;
using System.IO;

namespace SelneTro.IO
{
    public class FileSystem : IFileSystem
    {
        /// <summary>
        /// Buffer size in bytes for the OpenWrite overload that takes none.
        /// </summary>
        private const int DefaultBufferSize = 4096;

        public bool FileExists(string path)
        {
            return File.Exists(path);
        }

        public void FileDelete(string path, bool throwOnError)
        {
            try
            {
                File.Delete(path);
            }
            catch (Exception)
            {
                // With throwOnError false every failure is swallowed, bad paths included.
                if (throwOnError)
                    throw;
            }
        }

        public FileInfo GetFileInfo(string path)
        {
            return new FileInfo(path);
        }

        public FileWriter OpenWrite(string path, FileMode mode)
        {
            return OpenWrite(path, DefaultBufferSize, mode);
        }

        public FileWriter OpenWrite(string path, int bufferSize, FileMode mode)
        {
            // FileShare.Read lets others read the file while it is written, but not write it. The
            // FileWriter owns the stream.
            return new FileWriter(new FileStream(path, mode, FileAccess.Write, FileShare.Read, bufferSize));
        }
    }
}
