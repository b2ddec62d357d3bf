/*
 * Defines the server bundle's command-line options and turns them into the property dictionaries
 * passed on to the installer. Each property's Command attribute gives its aliases, then a flag
 * that is true for value-taking options (strings and the enum) and false for bool switches, then
 * the names of its validators. GetPropertiesToAdd and GetSecurePropertiesToAdd each start from the
 * base class's dictionary and add to it. The passwords go only into the SecureString dictionary
 * and the other values go into the plain one. The connector skip options are strings that are
 * interpreted here, while the other skip options are bools.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Burn.Common.CommandLine;
using Garvovex.Burn.Common.CommandLine.Mappers;
using Garvovex.Burn.Common.Config.Bundle;
using Garvovex.Burn.Common.Enums;

namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class ServerCommandLineArguments : BaseCommandLineArguments
    {
        /// <summary>
        /// The six connector and service skip options are strings, not switches; GetPropertiesToAdd
        /// reads "1", "yes" or "true" in any letter case as on and every other value as off.
        /// </summary>
        [Command("-skiprestconnector", "", true,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipRestConnector
        {
            get;
            set;
        }

        [Command("-skipodbcconnector", "", true,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipOdbcConnector
        {
            get;
            set;
        }

        [Command("-skipsfdcconnector", "", true,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipSfdcConnector
        {
            get;
            set;
        }

        [Command("-skipessbaseconnector", "", true,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipEssbaseConnector
        {
            get;
            set;
        }

        [Command("-skiploggingservice", "", true,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipLoggingService
        {
            get;
            set;
        }

        [Command("-skipwebstorageconnector", "", true,
              false, Validators = new[] { "SilentRequiredValidator" })]
        public string SkipWebStorageConnector
        {
            get;
            set;
        }

        /// <summary>
        /// This option also accepts "-su", which SenseCommandLineArguments does not list.
        /// </summary>
        [Command(new[] { "-userwithdomain", "-serviceuserwithdomain", "-serviceuser", "-u", "-su" }, "", true,
            isBasicCommand: false, Validators = new[] { "SilentRequiredValidator", "NewInstallValidator" })]
        public string UserWithDomain { get; set; }

        [Command(new[] { "-userpassword", "-password", "-p" }, "", true,
             isBasicCommand: false, Validators = new[] { "SilentRequiredValidator" })]
        public string Password { get; set; }

        /// <summary>
        /// SyncNodeRepository changes CENTRALREPOSITORY in GetPropertiesToAdd, not a property of
        /// its own name.
        /// </summary>
        [Command(new[] { "-syncnode", "-rimnode" }, "", false,
             isBasicCommand: false, Validators = new[] { "SilentRequiredValidator", "NewInstallValidator", "NewInstallValidator" })]
        public bool SyncNodeRepository { get; set; }

        [Command("-skipstartservices", "", false,
            false, Validators = new[] { "SilentRequiredValidator" })]
        public bool SkipStartServicesCommand { get; set; }

        [Command("-skipvalidation", "", false,
             false)]
        public bool SkipValidation { get; set; }


        /// <summary>
        /// The value is turned into the enum by RimNodeTypeEnumCommandMapper rather than kept as a
        /// string.
        /// </summary>
        [Command(new[] { "-rimnodetype", "-rnt" }, "", true, typeof(RimNodeTypeEnumCommandMapper),
             Validators = new[] { "SilentRequiredValidator", "OnlyValidIfModifyOrInstallValidator" })]
        public RimNodeTypeEnum RimNodeType { get; set; }

        [Command(new[] { "-dbpassword", "-dbp", "-databasepassword", "-d" }, "", true,
             isBasicCommand: false, Validators = new[] { "SilentRequiredValidator" })]
        public string DbPassword { get; set; }

        /// <summary>
        /// Validators = null means this switch is accepted without any validator.
        /// </summary>
        [Command(new[] { "-skipdbconfig", "-sdbc" }, "", false,
             isBasicCommand: false, Validators = null)]
        public bool SkipDbConfig { get; set; }

        [Command(new[] { "-hostname" }, "", true,
            isBasicCommand: false, Validators = new[] { "SilentRequiredValidator" })]
        public string HostNameCommand { get; set; }
        
        [Command(new[] { "-testmode" }, "", false,
             isBasicCommand: false, Validators = null)]
        public bool TestMode { get; set; }

        [Command("-cleanup", "", false,
            false, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfUninstallValidator" })]
        public bool UninstallCleanup { get; set; }

        /// <summary>
        /// The aliases are repeated in SenseCommandLineConstants.
        /// </summary>
        [Command(new[] { "-sharedpersistenceconfig", "-spconfig", "-spc" }, "", true,
             Validators = null)]
        public string SharedPersistenceConfigPath { get; set; }

        [Command(new[] { "-databasedumpfile", "-dbdumpfile", "-dump" }, "", true,
             Validators = new[] { "OnlyValidIfInstallValidator" })]
        public string DatabaseDumpFilePath { get; set; }

        [Command("-splocalsystem", "", false,
             false, Validators = new[] { "SilentRequiredValidator", "OnlyValidIfInstallValidator" })]
        public bool SharedPersistenceLocalSystemServiceUser { get; set; }

        [Command("-senddata", "", false,
             false, Validators = new[] { "SilentRequiredValidator" })]
        public bool CollectData { get; set; }

        [Command(new[] { "-dashboard", "-dash", "-da" }, "", true,
             Validators = new[] { "OnlyValidIfInstallValidator" })]
        public string InstallDashboardBundle { get; set; }

        [Command(new[] { "-visualization", "-visual", "-vi" }, "", true,
             Validators = new[] { "OnlyValidIfInstallValidator" })]
        public string InstallVisualizationBundle { get; set; }

        [Command(new[] { "-bundleinstall", "-binstall", "-bi" }, "", true,
             Validators = new[] { "OnlyValidIfInstallValidator" })]
        public string BundleInstall { get; set; }

        /// <summary>
        /// USERPASSWORD and DBPASSWORD are added only here, as SecureStrings built from the
        /// plain-text properties, so they never appear in the string dictionary.
        /// </summary>
        public override System.Collections.Generic.Dictionary<string, System.Security.SecureString> GetSecurePropertiesToAdd()
        {
            var dictionary = base.GetSecurePropertiesToAdd();
            AddSecureStringToDictionary("USERPASSWORD", SecureStringHelper.CreateSecureString(Password), dictionary);

            AddSecureStringToDictionary("DBPASSWORD", SecureStringHelper.CreateSecureString(DbPassword), dictionary);

            return dictionary;
        }

        public override System.Collections.Generic.Dictionary<string, string> GetPropertiesToAdd()
        {
            // Values that count as on for the string-typed skip options. For example, "YES"
            // matches "yes" under the invariant-culture case-insensitive compare and gives "1",
            // while "no", an empty string or null gives "0".
            string[] defaultTrue = new[] { "1", "yes", "true" };

            var dictionary = base.GetPropertiesToAdd();

            // The service user and the host name are passed as typed, with no default applied
            // here.
            AddStringToDictionary("SERVICEUSER", UserWithDomain, dictionary);

            // Bool switches always produce "1" or "0", so these properties are written whether or
            // not the switch was given.
            AddStringToDictionary("SKIPSTARTSERVICES", SkipStartServicesCommand ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPDBCONFIG", SkipDbConfig ? "1" : "0", dictionary);

            AddStringToDictionary("HOSTNAME", HostNameCommand, dictionary);

            AddStringToDictionary("TESTMODE", TestMode ? "1" : "0", dictionary);

            // The value is inverted: a sync node writes "0", marking the node as not the central
            // one. Without the switch the value is an empty string, not "1".
            AddStringToDictionary("CENTRALREPOSITORY", SyncNodeRepository ? "0" : string.Empty, dictionary);

            AddStringToDictionary("SKIPRESTCONNECTOR", defaultTrue.Any(x => x.Equals(SkipRestConnector, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPESSBASECONNECTOR", defaultTrue.Any(x => x.Equals(SkipEssbaseConnector, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPLOGGINGSERVICE", defaultTrue.Any(x => x.Equals(SkipLoggingService, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPWEBSTORAGECONNECTOR", defaultTrue.Any(x => x.Equals(SkipWebStorageConnector, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPSFDCCONNECTOR", defaultTrue.Any(x => x.Equals(SkipSfdcConnector, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPODBCCONNECTOR", defaultTrue.Any(x => x.Equals(SkipOdbcConnector, StringComparison.InvariantCultureIgnoreCase)) ? "1" : "0", dictionary);

            AddStringToDictionary("SKIPVALIDATION", SkipValidation ? "1" : "0", dictionary);

            // The base dictionary is returned with the entries above added to it.
            return dictionary;

        }
    }
}
