/*
 * Finds the installer id kept in the QRS configuration file under the common application data
 * folder, and can produce a new one when none is stored. The file system manager supplies the
 * folder, checks that the file exists and reads the value. The logger records which branch was
 * taken and the final id.
 */
using System;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Managers
{
    public class QrsConfigurationManager : IQrsConfigurationManager
    {
        private readonly IFileSystemManager _fileSystemManager;
        private readonly ILogger _logger;

        public QrsConfigurationManager(IFileSystemManager fileSystemManager, ILogger logger)
        {
            _fileSystemManager = fileSystemManager;
            _logger = logger;
        }

        /// <summary>
        /// Returns the stored id when the file exists and holds a non-empty value. Otherwise it
        /// returns a new GUID string when createNewIfNotExists is true, or an empty string when it
        /// is false. An exception inside the try block is caught and logged, and the value assigned
        /// so far is returned, which is empty unless the id had already been read.
        /// </summary>
        public string ReadOrCreateInstallerId(bool createNewIfNotExists = false)
        {
            var installerId = string.Empty;
            var qrsConfigurationFileName = "qrs-configuration.json";

            try
            {
                // The pieces are joined as plain strings, so only the separator before the file
                // name is added here; any other separators must come from the pieces themselves.
                var qrsConfigurationBasePath =
                    _fileSystemManager.GetFolderPath(_fileSystemManager.GetCommonAppData())
                    + FileConstants.PROGRAM_DATA_CONFIGURATION_SUBDIR + "\\" + qrsConfigurationFileName;

                if (_fileSystemManager.FileExists(qrsConfigurationBasePath))
                {
                    _logger.AppendToLog("Trying to read InstallerId from QRS configuration file: " +
                                        qrsConfigurationBasePath + ".");
                    string installerIdValue = _fileSystemManager.GetInstallerIdValue(qrsConfigurationBasePath);
                    if (!String.IsNullOrEmpty(installerIdValue))
                    {
                        installerId = installerIdValue;
                        _logger.AppendToLog("QRS configuration file and InstallerId is present.");
                    }
                    else
                    {
                        _logger.AppendToLog("QRS configuration file is present but InstallerId was null or empty.");
                        if (createNewIfNotExists)
                        {
                            // A fresh GUID in its hyphenated 36-character form. Nothing in this
                            // method writes it to the file, so a caller that needs it kept must
                            // store it.
                            installerId = Guid.NewGuid().ToString();
                        }
                    }
                }
                else
                {
                    _logger.AppendToLog("QRS configuration file is not present.");
                    if (createNewIfNotExists)
                    {
                        installerId = Guid.NewGuid().ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                _logger.AppendToLog("Could not read or create InstallerId for QRS configuration. Details: " + ex.Message + ".");
            }

            // Logged on every path, including when the result is empty.
            _logger.AppendToLog("InstallerId: " + installerId + ".");

            return installerId;
        }
    }
}
