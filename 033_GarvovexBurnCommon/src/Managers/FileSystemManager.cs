/*
 * Wraps System.IO, Environment and file-version calls behind IFileSystemManager and exports the
 * class through MEF so other code can depend on the interface. Most members pass straight through.
 * The ones with extra logic are the guarded writes and deletes, the emptiness checks, the version
 * parsing, the user-profile path test and reading an InstallerId from a JSON file. Some members
 * build on others in the class: FolderIsEmpty uses FolderExists and the two Enumerate methods, and
 * GetInstallerIdValue uses ReadText.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Web.Script.Serialization;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Managers
{
    [Export(typeof(IFileSystemManager))]
    public class FileSystemManager : IFileSystemManager
    {
        #region Methods
        public string GetFileName(string filePath)
        {
            return Path.GetFileName(filePath);
        }

        public string GetPathRoot(string path)
        {
            return Path.GetPathRoot(path);
        }

        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        /// <summary>
        /// Writes nothing, without an error, when the path has no directory part or its directory
        /// does not exist; e.g. a bare "out.txt" has an empty directory part and is skipped. An
        /// existing file is overwritten.
        /// </summary>
        public void SaveTextInFile(string path, string text)
        {
            string directory = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory))
            {
                File.WriteAllText(path, text);
            }
        }
        /// <summary>
        /// Unlike SaveTextInFile, creates the directory when it is missing.
        /// </summary>
        public void CreateFileAndSaveText(string path, string text)
        {
            // GetFullPath makes a relative path absolute first, so a bare file name gets the
            // current directory as its folder instead of an empty directory part.
            CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// Directory.CreateDirectory also creates any missing parent folders.
        /// </summary>
        public void CreateDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
        }

        public void DeleteFileIfExist(string filePath)
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        public bool FileExists(string path)
        {

            return File.Exists(path);
        }

        /// <summary>
        /// Checks existence first so a missing file gives a FileNotFoundException naming the path.
        /// </summary>
        public string ReadText(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Could not find the file " + path);
            }

            return File.ReadAllText(path);
        }

        public string GetFolder(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public bool FolderExists(string path)
        {
            return Directory.Exists(path);
        }

        public bool FolderExists(DirectoryInfo directoryInfo)
        {
            return directoryInfo.Exists;
        }

        public DirectoryInfo GetParent(DirectoryInfo directoryInfo)
        {
            return directoryInfo.Parent;
        }



        /// <summary>
        /// The false argument deletes only an empty folder; if the folder has content,
        /// Directory.Delete throws an IOException.
        /// </summary>
        public void DeleteFolder(DirectoryInfo directoryInfo)
        {
            Directory.Delete(directoryInfo.FullName, false);
        }
        public FileSystemInfo[] GetFileSystemInfos(DirectoryInfo directoryInfo)
        {
            return directoryInfo.GetFileSystemInfos();
        }

        public void DeleteFile(FileInfo fileInfo)
        {
            fileInfo.Delete();
        }

        /// <summary>
        /// FileInfo.Create creates or overwrites the file and returns an open stream, which the
        /// caller must close, e.g. through CloseFileStream.
        /// </summary>
        public FileStream CreateFile(FileInfo fileInfo)
        {
            return fileInfo.Create();
        }

        public void CloseFileStream(FileStream fileStream)
        {
            fileStream.Close();
        }


        public IEnumerable<DirectoryInfo> EnumerateDirectories(DirectoryInfo directoryInfo)
        {
            return directoryInfo.EnumerateDirectories();
        }

        public IEnumerable<FileInfo> EnumerateFiles(DirectoryInfo directoryInfo)
        {
            return directoryInfo.EnumerateFiles();
        }

        public string GetFullName(FileInfo fileInfo)
        {
            return fileInfo.FullName;
        }
        public string GetFullName(DirectoryInfo directoryInfo)
        {
            return directoryInfo.FullName;
        }

        public string GetFullPath(string path)
        {
            return Path.GetFullPath(path);
        }

        public DirectoryInfo CreateDirectoryInfo(string directory)
        {
            return new DirectoryInfo(directory);
        }

        public bool TryParseVersion(string filePath, out Version currentFileVersion)
        {
            if (File.Exists(filePath))
            {
                FileVersionInfo currentFileInfo = FileVersionInfo.GetVersionInfo(filePath);
                return System.Version.TryParse(currentFileInfo.FileVersion, out currentFileVersion);
            }
            currentFileVersion = null;
            return false;
        }

        public bool IsVersionStringRealVersion(string versionString)
        {
            Version v;
            return Version.TryParse(versionString, out v);
        }

        /// <summary>
        /// Returns only the enum value; GetFolderPath turns it into an actual path.
        /// </summary>
        public Environment.SpecialFolder GetCommonAppData()
        {
            return Environment.SpecialFolder.CommonApplicationData;
        }

        public Environment.SpecialFolder GetUserDocumentsFolder()
        {
            return Environment.SpecialFolder.Personal;
        }


        public string GetFolderPath(Environment.SpecialFolder specialFolder)
        {
            return Environment.GetFolderPath(specialFolder);
        }

        /// <summary>
        /// Throws if the directory does not exist, whereas FolderIsEmpty treats a missing folder as
        /// empty.
        /// </summary>
        public bool IsDirectoryEmpty(string directoryPath)
        {
            return !Directory.EnumerateFileSystemEntries(directoryPath).Any();
        }

        public string ExpandEnvironmentVariables(string environmentVariable)
        {
            return Environment.ExpandEnvironmentVariables(environmentVariable);
        }

        /// <summary>
        /// Check if the path is stored in the current user's folder, like Documents or %USERPROFILE%.
        /// </summary>
        public bool PathStartsWithCurrentUserProfile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            return path.StartsWith(ExpandEnvironmentVariables("%userprofile%"), StringComparison.InvariantCultureIgnoreCase) ||
                path.StartsWith(FileConstants.LOCAL_APP_DATA_FOLDER, StringComparison.InvariantCultureIgnoreCase) ||
                path.StartsWith(FileConstants.PERSONAL_FOLDER, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Any exception from the check or the delete is caught and only written to the console, so
        /// callers never see a failure.
        /// </summary>
        public void TryDeleteFile(string fileNameWithPath)
        {
            try
            {
                if (File.Exists(fileNameWithPath))
                {
                    File.Delete(fileNameWithPath);
                }
            }
            catch (Exception)
            {
                Console.WriteLine("Failed to delete the file " + fileNameWithPath);
            }
        }

        public bool FolderIsEmpty(string path)
        {
            // A missing folder counts as empty; otherwise both files and subfolders must be
            // absent.
            if (!FolderExists(path))
                return true;

            DirectoryInfo directoryInfo = new DirectoryInfo(path);
            int filesCount = EnumerateFiles(directoryInfo).Count();
            int directoriesCount = EnumerateDirectories(directoryInfo).Count();
            return filesCount == 0 && directoriesCount == 0;
        }

        public List<string> ReadAllLines(string path)
        {
            return File.ReadAllLines(path).ToList();
        }

        /// <summary>
        /// The InstallerId value of a qrs-configuration.json; null when the file names none.
        /// </summary>
        public string GetInstallerIdValue(string qrsConfigurationPath)
        {
            // ReadText throws FileNotFoundException for a missing file, and malformed JSON makes
            // Deserialize throw; neither is caught here.
            var configuration = new JavaScriptSerializer().Deserialize<QrsConfiguration>(ReadText(qrsConfigurationPath));
            return configuration?.InstallerId?.Value;
        }

        #endregion
    }
}
