/*
 * Version thresholds as strings; three have four parts and two have three. They are static fields,
 * not constants, so they can be reassigned at run time.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class VersionConstants
    {
        public static string MinimumVersionForSyncToShared = "10.7.0.0";

        public static string MinimumVersionForPG96 = "11.8.0.0";

        public static string MaximumVersionForSync = "11.1.0.0";

        public static string MinimumVersionForLogging = "11.12.0";

        public static string MinimumVersionForHybrid = "12.22.0";
    }
}
