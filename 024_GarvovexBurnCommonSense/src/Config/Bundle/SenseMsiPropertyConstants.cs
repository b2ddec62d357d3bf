/*
 * Holds MSI property names as strings; UNINSTALLCLEANUP is the same name that SenseMsiProperties
 * binds to UninstallCleanup.
 */
namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class SenseMsiPropertyConstants
    {
        public const string HAS_CONTENTSERVICE = "CS";
        public const string UNINSTALL_CLEANUP = "UNINSTALLCLEANUP";

        public const string LastService = "LASTSERVICE";

        public const string UPGRADE_HYBRID = "UPGRADEHYBRIDSERVICES";

    }
}
