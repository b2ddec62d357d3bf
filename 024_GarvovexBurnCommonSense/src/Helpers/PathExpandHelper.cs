/*
 * Replaces placeholder tokens in install and storage paths with real folders, found through the
 * flow tools' file system manager.
 */
using System;
using Garvovex.Burn.Common.Interfaces;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class PathExpandHelper
    {
        private IFlowTools _flowTools;
        public PathExpandHelper(IFlowTools flowTools)
        {
            _flowTools = flowTools;
        }

        /// <summary>
        /// Example: with a documents folder of D:\Docs, "[PersonalFolder]Sense" becomes
        /// D:\Docs\Sense. A null path returns null, but the folder lookup still runs.
        /// </summary>
        public string ExpandStoragePath(string storagePath)
        {

            Environment.SpecialFolder specialFolder = _flowTools.FileSystemManager.GetUserDocumentsFolder();
            var personalFolderPath = _flowTools.FileSystemManager.GetFolderPath(specialFolder);
            return storagePath?.Replace("[PersonalFolder]", personalFolderPath + "\\");
        }

        public string ExpandInstallDir(string installDir)
        {
            string localAppDataFolderPath = _flowTools.FileSystemManager.ExpandEnvironmentVariables("%LOCALAPPDATA%");
            // A backslash is appended to the expanded folder, so "[LocalAppDataFolder]App" becomes
            // the local app data path, then \App.
            return installDir?.Replace("[LocalAppDataFolder]", localAppDataFolderPath  + "\\");
        }
    }
}
