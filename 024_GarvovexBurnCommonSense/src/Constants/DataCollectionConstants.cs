/*
 * Holds the keys used in collected data. The upper-case keys share their text with MSI property
 * names that ServerCommandLineArguments writes, such as CENTRALREPOSITORY, SKIPSTARTSERVICES and
 * SKIPDBCONFIG. The camel-case keys name results that do not match those property names.
 */
using Garvovex.Burn.Common.Constants;

namespace Garvovex.Burn.Common.Sense.Constants
{
    public class DataCollectionConstants: GenericDataCollectionConstants
    {
        public const string ReusingDatabase = "reusingDatabase";

        public const string ConfigureLogging = "CONFIGURELOGGING";

        public const string SetupLocalLogging = "SETUPLOCALLOGGING";

        public const string CentralRepository = "CENTRALREPOSITORY";

        public const string ServiceUserIsAdmin = "ISADMIN";

        public const string SkipStartServices = "SKIPSTARTSERVICES";

        public const string SkipDbConfig = "SKIPDBCONFIG";

        public const string SkipInstallDbService = "SKIPINSTALLDBSERVICE";

        public const string UninstallEverything = "UNINSTALLEVERYTHING";

        public const string RemovedCertificates = "removedCertificates";

        public const string RemovedFiles = "removedFiles";
    }

    /// <summary>
    /// Separate from DataCollectionConstants and not derived from the generic constants, so these
    /// keys are not inherited by it.
    /// </summary>
    public class InternalDataCollectionConstants
    {
        public const string ComputerName = "computerName";
        public const string AutoTest = "autoTest";
        public const string DevTest = "devTest";
    }
}
