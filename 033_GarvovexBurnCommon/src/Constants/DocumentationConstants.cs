/*
 * Holds documentation alias paths as public static fields rather than constants, so
 * ConstantsTypeExtensions.GetConstants skips them and their values can be reassigned at run time;
 * CHANGE_USER_ALIAS and NON_ADMIN_ALIAS hold the same alias.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class DocumentationConstants
    {
        public static string NON_ADMIN_ALIAS = "ig/NonLocalAdmin";
        public static string UPGRADE_PREPARATION_ALIAS = "ig/UpgradePreparation";
        public static string POSTGRES_UPGRADE_ALIAS = "ig/DatabaseUpgrade";
        public static string CHANGE_USER_ALIAS = "ig/NonLocalAdmin";
        public static string SYSTEM_REQUIREMENTS_ALIAS = "ig/SystemRequirements";
        public static string DATABASE_INFO_ALIAS = "ig/DatabaseInformation";
        public static string SHARED_PERSISTENCE_STORAGE_INFO_ALIAS = "ig/SharedPersistenceStorageInformation";
    }
}
