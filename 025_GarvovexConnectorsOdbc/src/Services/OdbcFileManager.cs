/*
 * Writes byte content into new, randomly named directories under the system temp path and caches
 * each resulting path under a SHA-256 key, so the same content, or the same ordered set of named
 * files, is written once and its path is reused. Callers register through StartTracking, which
 * raises a reference count and passes this manager to the hoster. Each Release lowers the count,
 * and when it reaches zero every cached directory is deleted and both caches are emptied. One lock
 * guards the count, both caches and the shared hash object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Garvovex.Connectors.Odbc.Logging;

namespace Garvovex.Connectors.Odbc.Services
{
    /// <summary>
    /// Name is combined with the target directory to form the saved file's path, so it may contain
    /// subfolders but must stay inside that directory.
    /// </summary>
    public class FileContent
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }

        public FileContent(string name, byte[] content)
        {
            Name = name;
            Content = content;
        }
    }

    public class OdbcFileManager: IFileManager
    {
        /// <summary>
        /// Also serializes use of _sha256Hash, a single instance shared by every AddFile call.
        /// </summary>
        private readonly object _objectLock = new object();
        private readonly SHA256 _sha256Hash;
        private int _trackCount;
        /// <summary>
        /// Keys are base64 SHA-256 digests of file content alone; values are full paths of the
        /// saved files.
        /// </summary>
        private readonly Dictionary<string, string> _filePathList;
        /// <summary>
        /// Keys are the combined digest from ComputeHash; values are the directories holding that
        /// set of files.
        /// </summary>
        private readonly Dictionary<string, string> _folderPathList;

        public int TrackCount
        {
            get
            {
                lock (_objectLock)
                {
                    return _trackCount;
                }
            }
        }

        public OdbcFileManager()
        {
            _filePathList = new Dictionary<string, string>();
            _folderPathList = new Dictionary<string, string>();
            _sha256Hash = SHA256.Create();
        }

        /// <summary>
        /// Each call should be matched by one Release, since only a count of exactly zero triggers
        /// cleanup.
        /// </summary>
        public void StartTracking(IFileManagerHoster connectionProperties)
        {
            if (connectionProperties == null)
            {
                throw new ArgumentNullException(nameof(connectionProperties));
            }

            lock (_objectLock)
            {
                _trackCount++;
                ODBCLogger.Debug($"OdbcFileManager StartTracking {_trackCount}");
                connectionProperties.SetupFileManager(this);
            }
        }

        public string AddFile(FileContent file)
        {
            string filePath = string.Empty;
            lock (_objectLock)
            {
                // The name is not part of the key, so a later file with identical bytes but
                // another name gets the first file's path.
                var key = Convert.ToBase64String(_sha256Hash.ComputeHash(file.Content));
                if (!_filePathList.TryGetValue(key, out filePath))
                {
                    var directoryPath = CreateTempDirectory();
                    filePath = SaveFile(directoryPath, file);
                    _filePathList.Add(key, filePath);
                }
                else
                {
                    ODBCLogger.Debug("File already in cache " + key + " " + filePath);
                }
            }
            
            return filePath;
        }

        public string AddFolder(IList<FileContent> files)
        {
            // Hashed before taking the lock because ComputeHash uses its own SHA256 instance.
            var key = ComputeHash(files);
            string directoryPath = string.Empty;
            lock (_objectLock)
            {
                if (!_folderPathList.TryGetValue(key, out directoryPath))
                {
                    directoryPath = CreateTempDirectory();
                    foreach (var file in files)
                    {
                        SaveFile(directoryPath, file);
                    }

                    _folderPathList.Add(key, directoryPath);
                }
                else
                {
                    ODBCLogger.Debug("Folder already in cache " + key + " " + directoryPath);
                }
            }
            return directoryPath;
        }

        public void Release()
        {
            lock (_objectLock)
            {
                _trackCount--;
                ODBCLogger.Debug($"OdbcFileManager Release {_trackCount}");
                if (_trackCount == 0)
                {
                    ODBCLogger.Debug("Deleting files/folders");
                    // Entries here are file paths, so true makes DeleteTempFolders remove each
                    // file's parent directory instead.
                    DeleteTempFolders(_filePathList, true);
                    DeleteTempFolders(_folderPathList, false);
                }

                if (_trackCount < 0)
                {
                    ODBCLogger.Warn($"FileManager trackCount is less than zero {_trackCount}");
                }
            }
        }

        /// <summary>
        /// Only the hash object is disposed here; temp directories are removed only by Release.
        /// </summary>
        ~OdbcFileManager()
        {
            _sha256Hash?.Dispose();
        }

        /// <summary>
        /// Name bytes then content bytes of each file are fed in list order into one running
        /// digest, so [a.txt "x", b.txt "y"] hashes "a.txt" "x" "b.txt" "y", and reordering the
        /// list gives a different key.
        /// </summary>
        private string ComputeHash(IList<FileContent> files)
        {
            var sha256 = SHA256.Create();
            for (var i = 0; i < files.Count; i++)
            {
                var fileName = files[i].Name;
                var fileContent = files[i].Content;
                var nameBuf = Encoding.UTF8.GetBytes(fileName);
                sha256.TransformBlock(nameBuf, 0, nameBuf.Length, nameBuf, 0);
                if (i == files.Count - 1)
                {
                    sha256.TransformFinalBlock(fileContent, 0, fileContent.Length);
                }
                else
                {
                    sha256.TransformBlock(fileContent, 0, fileContent.Length, fileContent, 0);
                }

            }
            return Convert.ToBase64String(sha256.Hash);
        }

        private string CreateTempDirectory()
        {
            // The random name means every call makes a fresh directory, so files from different
            // cache entries never collide.
            var tempDirectory = System.IO.Directory.CreateDirectory(
                System.IO.Path.Combine(System.IO.Path.GetTempPath(),
                    System.IO.Path.GetRandomFileName()));
            return tempDirectory.FullName;
        }

        private string SaveFile(string directoryPath, FileContent file)
        {
            var basePath = System.IO.Path.GetFullPath(directoryPath);
            // The trailing separator stops a sibling such as "/tmp/abc2" from passing the prefix
            // check for base "/tmp/abc".
            if (!basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
            {
                basePath += System.IO.Path.DirectorySeparatorChar;
            }
            var tempFilePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, file.Name));
            // With base "/tmp/r/" a name of "../e" resolves to "/tmp/e", which lacks the prefix,
            // so the write is refused.
            if (!tempFilePath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new ArgumentException("File name '" + file.Name + "' points outside of the target folder.");
            }
            using (var fs = File.OpenWrite(tempFilePath))
            {
                fs.Write(file.Content, 0, file.Content.Length);
                // Flushing to disk ensures the content is written before the path is handed to the
                // caller.
                fs.Flush(true);
            }
            return tempFilePath;
        }

        private void DeleteTempFolders(Dictionary<string, string> pathDictionary, bool isFile)
        {
            foreach (var key in pathDictionary.Keys)
            {
                string directory = pathDictionary[key];
                try
                {
                    if (isFile)
                    {
                        directory = System.IO.Path.GetDirectoryName(directory);
                    }
                    // A failure is logged and the loop continues, so one locked directory does not
                    // stop the rest from being deleted.
                    System.IO.Directory.Delete(directory, true);
                }
                catch (Exception e)
                {
                    ODBCLogger.Warn("Temporary directory '" + directory +
                                    "' has not been deleted by reason: " + e.Message);
                }
            }
            // Entries whose deletion failed are also dropped, so they are not retried later.
            pathDictionary.Clear();
        }
    }
}
