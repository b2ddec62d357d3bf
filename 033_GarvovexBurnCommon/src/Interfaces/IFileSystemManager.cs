/*
 * Gathers file, folder, path, version and environment operations behind one interface, with
 * overloads for both string paths and FileInfo or DirectoryInfo objects.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Garvovex.Burn.Common.Interfaces
{
    public interface IFileSystemManager
    {
        string GetPathRoot(string path);
        string GetFileName(string filePath);
        void SaveTextInFile(string path, string text);
        void CreateFileAndSaveText(string path, string text);
        void CreateDirectory(string path);
        void DeleteFileIfExist(string filePath);
        void TryDeleteFile(string fileNameWithPath);
        string ReadText(string path);
        string Combine(string path1, string path2);
        bool FileExists(string path);
        string GetFolder(string path);
        bool FolderExists(string path);
        bool FolderExists(DirectoryInfo directoryInfo);
        DirectoryInfo GetParent(DirectoryInfo directoryInfo);
        bool FolderIsEmpty(string path);
        void DeleteFolder(DirectoryInfo directoryInfo);
        FileSystemInfo[] GetFileSystemInfos(DirectoryInfo directoryInfo);
        void DeleteFile(FileInfo fileInfo);
        /// <summary>
        /// CreateFile hands back an open FileStream, and CloseFileStream is the matching call on
        /// the same interface for releasing it.
        /// </summary>
        FileStream CreateFile(FileInfo fileInfo);
        void CloseFileStream(FileStream fileStream);
        IEnumerable<DirectoryInfo> EnumerateDirectories(DirectoryInfo directoryInfo);
        IEnumerable<FileInfo> EnumerateFiles(DirectoryInfo directoryInfo);
        string GetFullName(FileInfo fileInfo);
        string GetFullName(DirectoryInfo directoryInfo);
        DirectoryInfo CreateDirectoryInfo(string directory);
        /// <summary>
        /// Follows the Try pattern: the bool reports success and the out parameter carries the
        /// parsed Version.
        /// </summary>
        bool TryParseVersion(string filePath, out Version currentFileVersion);
        bool IsVersionStringRealVersion(string versionString);
        /// <summary>
        /// These two return Environment.SpecialFolder values, not paths; pass the result to
        /// GetFolderPath to get a path string.
        /// </summary>
        Environment.SpecialFolder GetCommonAppData();
        Environment.SpecialFolder GetUserDocumentsFolder();
        string GetFolderPath(Environment.SpecialFolder specialFolder);
        string GetFullPath(string path);
        bool IsDirectoryEmpty(string directoryPath);
        string ExpandEnvironmentVariables(string environmentVariable);
        bool PathStartsWithCurrentUserProfile(string path);
        /// <summary>
        /// Returns a List, so callers can index into or change the lines.
        /// </summary>
        List<string> ReadAllLines(string path);
        string GetInstallerIdValue(string qrsConfigurationPath);
    }
}
