/*
 * Writes the host name to host.cfg in the system root folder, as Base64 of its UTF-8 bytes. An
 * existing file is kept unless the caller asks for an overwrite.
 */
using System;
using System.IO;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.IO;

namespace SelneTro.Common.Security.Certificates
{
    public class HostFileInitializer : IHostFileInitializer
    {
        private readonly ISystemFolderInformation _systemFolderInformation;
        private readonly IFileSystem _fileSystem;
        public HostFileInitializer(ISystemFolderInformation systemFolderInformation, IFileSystem fileSystem)
        {
            _systemFolderInformation = systemFolderInformation;
            _fileSystem = fileSystem;
        }

        public void SetHostName(string hostname, bool overwriteExisting = false)
        {
            if (string.IsNullOrEmpty(hostname))
            {
                throw new ArgumentException("Hostname cannot be null or empty.", "hostname");
            }
            var hostfileName = GetHostfileName();

            // An existing file returns quietly without comparing its content with the new name.
            if (_fileSystem.FileExists(hostfileName) && !overwriteExisting)
            {
                return;
            }

            // For example, "host1" becomes UTF-8 bytes and is written as "aG9zdDE=".
            WriteHostfile(hostfileName, GetBase64EncodedHostname(hostname));
        }

        private string GetHostfileName()
        {
            return Path.Combine(_systemFolderInformation.GetSystemRootFolder(), "host.cfg");
        }

        private void WriteHostfile(string filename, string encodedHostname)
        {
            // FileMode.Create truncates an existing file, so a longer earlier name leaves no
            // trailing bytes behind.
            using (var writer = _fileSystem.OpenWrite(filename, FileMode.Create))
            {
                var contents = encodedHostname.ToUTF8Bytes();
                writer.Write(contents, 0, contents.Length);
            }
        }

        private static string GetBase64EncodedHostname(string hostname)
        {
            return Convert.ToBase64String(hostname.ToUTF8Bytes());
        }
    }
}
