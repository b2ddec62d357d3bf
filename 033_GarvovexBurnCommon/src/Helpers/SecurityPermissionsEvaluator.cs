using System;
using System.IO;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Helpers
{
    /// <summary>
    /// Tells whether the current user can create, write, read and delete a file in a folder. A
    /// folder that does not exist yet is judged by the nearest folder above it that does, since
    /// setup creates it there.
    /// </summary>
    public class SecurityPermissionsEvaluator : ISecurityPermissionsEvaluator
    {
        private const string ACCESS_DENIED_RESOURCE = "FILE_PERMISSIONS_ACCESS_DENIED";
        private readonly IFileSystemManager _fileSystemManager;
        private readonly Func<string, string> _message;

        /// <summary>
        /// message turns the name of the failure's resource into the text that is returned.
        /// </summary>
        public SecurityPermissionsEvaluator(IFileSystemManager fileSystemManager, Func<string, string> message)
        {
            _fileSystemManager = fileSystemManager;
            _message = message;
        }

        public SecurityPermissionsEvaluator(IFileSystemManager fileSystemManager, IResourceHandler resourceHandler)
            : this(fileSystemManager, resourceHandler.GetStringResource)
        {
        }

        /// <summary>
        /// Empty when the access is there; else the message for FILE_PERMISSIONS_ACCESS_DENIED.
        /// </summary>
        public string UserHasReadAndWriteAccessToFolder(string folderPath)
        {
            try
            {
                var folder = _fileSystemManager.CreateDirectoryInfo(folderPath);
                while (folder != null && !_fileSystemManager.FolderExists(folder))
                {
                    folder = _fileSystemManager.GetParent(folder);
                }
                if (folder == null)
                {
                    return _message(ACCESS_DENIED_RESOURCE);
                }

                var probe = new FileInfo(_fileSystemManager.Combine(_fileSystemManager.GetFullName(folder), Guid.NewGuid().ToString("N") + ".tmp"));
                using (var stream = _fileSystemManager.CreateFile(probe))
                {
                    stream.WriteByte(1);
                    stream.Position = 0;
                    stream.ReadByte();
                }
                _fileSystemManager.DeleteFile(probe);
                return string.Empty;
            }
            catch (Exception exception) when (exception is UnauthorizedAccessException || exception is IOException || exception is ArgumentException || exception is NotSupportedException)
            {
                return _message(ACCESS_DENIED_RESOURCE);
            }
        }
    }
}
