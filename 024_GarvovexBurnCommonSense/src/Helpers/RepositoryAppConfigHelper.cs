/*
 * Reads settings from the repository program's .exe config file, found under the install directory
 * that the MSI manager reports for the repository upgrade code. Each public method opens the file
 * again. When opening throws, the methods fall back to an empty string for the connection string
 * and to DEFAULT for the persistence mode.
 */
using System;
using System.Configuration;
using Garvovex.Burn.Common.Constants;
using Garvovex.Burn.Common.Entities;
using Garvovex.Burn.Common.Enums;
using Garvovex.Burn.Common.Interfaces;
using Garvovex.Burn.Common.Sense.Constants;

namespace Garvovex.Burn.Common.Sense.Helpers
{
    public class RepositoryAppConfigHelper : IRepositoryAppConfigHelper
    {
        private IMsiManager _msiManager;

        private readonly string ConnectionStringsSectionName = @"connectionStrings";

        public RepositoryAppConfigHelper(IMsiManager msiManager)
        {
            _msiManager = msiManager;
        }

        public string DecryptConnectionString()
        {
            var config = GetRepositoryAppConfig();

            if (config == null)
            {
                return String.Empty;
            }

            var connectionStringsSection = config.GetSection(ConnectionStringsSectionName);
            // Returns the section's raw XML text, not a parsed connection string;
            // GetConnectionString hands this text to ConnectionStringEntity.
            return connectionStringsSection.SectionInformation.GetRawXml();
        }

        public PersistenceModeEnum GetPersistenceMode(string version)
        {
            var config = GetRepositoryAppConfig();

            if (config == null)
            {
                return PersistenceModeEnum.DEFAULT;
            }

            // This check runs after the config check, so a config that cannot be opened gives
            // DEFAULT even for versions at or above MaximumVersionForSync. new Version throws on
            // text such as "abc", and that exception is not caught.
            if (new Version(version) >= new Version(VersionConstants.MaximumVersionForSync))
            {
                return PersistenceModeEnum.SHARED;
            }

            var node = config.AppSettings.Settings["SharedPersistence"];

            if (node == null)
            {
                return PersistenceModeEnum.DEFAULT;
            }

            // Only "true" in any letter case selects SHARED; "yes" or "1" gives DEFAULT.
            if (!node.Value.Equals("true", StringComparison.InvariantCultureIgnoreCase))
            {
                return PersistenceModeEnum.DEFAULT;
            }

            return PersistenceModeEnum.SHARED;
        }

        public ConnectionStringEntity GetConnectionString()
        {
            return new ConnectionStringEntity(this.DecryptConnectionString());
        }

        private Configuration GetRepositoryAppConfig()
        {
            try
            {
                return ConfigurationManager.OpenExeConfiguration(
                    _msiManager.GetInstalldir(MsiGuidConstants.REPOSITORY_UPGRADE_GUID) +
                    FileConstants.REPOSITORY_EXE_SUBPATH);
            }
            catch
            {
                return null;
            }
        }
    }
}
