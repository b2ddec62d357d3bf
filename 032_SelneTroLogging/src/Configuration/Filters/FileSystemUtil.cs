/*
 * Implements the file-system abstraction over System.IO. Existence and length each build a fresh
 * FileInfo, so nothing is cached between calls, and FileInfo.Length throws for a missing file. The
 * directory check turns any exception into false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace SelneTro.Logging.Configuration.Filters
{
    public class FileSystemUtil : IFileSystemUtil
    {
        public bool FileExists(string path)
        {
            return new FileInfo(path).Exists;
        }

        public long FileLength(string path)
        {
            return new FileInfo(path).Length;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool DirectoryExistsAndIsAvailable(string path)
        {
            try
            {
                return Directory.Exists(path);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
