/*
 * Reads this machine's hostname from a host.cfg file. The file sits under a root folder taken from
 * application settings or, if that is unset, under a fixed folder in common application data. The
 * file holds the hostname as Base64 of UTF-8 bytes. File checks and opening are virtual so they
 * can be replaced without touching the disk.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using SelneTro.Communication.Log;

namespace SelneTro.Communication
{
    public class LocalHostInfoPersistence : ILocalHostInfoPersistence
    {
        private static readonly Type DeclaringType = MethodBase.GetCurrentMethod().DeclaringType;

        private readonly ICommLog _log;

        public LocalHostInfoPersistence(ICommLogManager logManager)
        {
            _log = logManager.GetLogger(CommLogFacility.System, DeclaringType);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]
        public bool TryGetLocalHostInfo(out LocalHostInfo localHostInfo)
        {
            string fileName = GetFilename();
            _log.DebugFormat("file name is: {0}", fileName);
            
            if (FileExists(fileName))
            {
                _log.Debug("file found");
                string localhostFromFile;
                // ReadWrite sharing in OpenRead lets the file be read while another process has it
                // open for writing. The reader disposes rs, and the outer using disposes it once
                // more.
                using (Stream rs = OpenRead(fileName, 4096))
                {
                    using (var sr = new StreamReader(rs))
                    {
                        localhostFromFile = sr.ReadToEnd();
                    }
                }
                // Invalid Base64 throws FormatException, which is not caught here; the decoder
                // ignores whitespace such as a trailing newline.
                var result = Encoding.UTF8.GetString(Convert.FromBase64String(localhostFromFile));
                _log.DebugFormat("hostname found in file: {0}", result);

                localHostInfo = new LocalHostInfo(result);
                return true;
            }
            // A missing file yields false and null, never Empty.
            localHostInfo = null;
            return false;
        }

        private string GetFilename()
        {
            return Path.Combine(GetSystemRootFolder(), "host.cfg");
        }

        protected virtual bool FileExists(string file)
        {
            return File.Exists(file);
        }
        protected virtual Stream OpenRead(string file, int bufferSize)
        {
            return new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, bufferSize);
        }

        public virtual string GetSystemRootFolder()
        {
            var systemRootFolder = System.Configuration.ConfigurationManager.AppSettings["SenseHome"];

            // A missing or empty setting selects the fallback folder, which is created first; a
            // folder from the setting is used as given and not created.
            if (systemRootFolder == null || systemRootFolder.Length <= 0)
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Garvovex\Sense"));
                systemRootFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"Garvovex\Sense");
            }

            return systemRootFolder;
        }
    }
}
