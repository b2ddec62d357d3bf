/*
 * Holds the option aliases as plain strings so code can refer to an option without repeating its
 * text. Most values match the aliases in the Command attributes of SenseCommandLineArguments and
 * ServerCommandLineArguments. A constant and its alias must stay the same text, or a lookup by
 * constant will not find the option.
 */
namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class SenseCommandLineConstants
    {
        /// <summary>
        /// The central-node and first-node entries below are all aliases of the single FirstNode
        /// option in SenseCommandLineArguments.
        /// </summary>
        public const string CENTRAL_NODE = "-centralnode";

        public const string CENTRAL_NODE_SHORT = "-cn";

        public const string FIRST_NODE = "-firstnode";

        public const string FIRST_NODE_SHORT = "-fn";

        public const string FIRST_NODE_MIN = "-f";

        /// <summary>
        /// The three shared-persistence strings match the SharedPersistenceConfigPath aliases in
        /// ServerCommandLineArguments.
        /// </summary>
        public const string SHARED_PERSISTENCE_CONFIG_COMMAND = "-sharedpersistenceconfig";

        public const string SHARED_PERSISTENCE_CONFIG_COMMAND_SHORT = "-spconfig";

        public const string SHARED_PERSISTENCE_CONFIG_COMMAND_ABBREVIATED = "-spc";

        /// <summary>
        /// These match the DatabaseDumpFilePath aliases.
        /// </summary>
        public const string DATABASE_DUMP_FILE_COMMAND = "-databasedumpfile";

        public const string DATABASE_DUMP_FILE_COMMAND_SHORT = "-dbdumpfile";

        public const string DATABASE_DUMP_FILE_COMMAND_SHORTER = "-dump";

        public const string SHARED_PERSISTENCE_LOCAL_SYSTEM_SERVICE_USER_COMMAND = "-splocalsystem";

        public const string SILENT_COLLECT_DATA_COMMAND = "-senddata";

        /// <summary>
        /// Each bundle option has a full, short and abbreviated alias, in the same order as its
        /// Command attribute.
        /// </summary>
        public const string INSTALL_DASHBOARD_BUNDLE = "-dashboard";
        public const string INSTALL_DASHBOARD_BUNDLE_SHORT = "-dash";
        public const string INSTALL_DASHBOARD_BUNDLE_ABBREVIATED = "-da";

        public const string INSTALL_VISUALIZATION_BUNDLE = "-visualization";
        public const string INSTALL_VISUALIZATION_BUNDLE_SHORT = "-visual";
        public const string INSTALL_VISUALIZATION_BUNDLE_ABBREVIATED = "-vi";

        public const string BUNDLE_INSTALL = "-bundleinstall";
        public const string BUNDLE_INSTALL_SHORT = "-binstall";
        public const string BUNDLE_INSTALL_ABBREVIATED = "-bi";

        public const string ACCEPT_EULA = "-accepteula";
    }
}
