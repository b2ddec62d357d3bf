/*
 * Names of installer properties passed to the packages; they are compile-time constants, so they
 * are inlined wherever they are used.
 */
namespace Garvovex.Burn.Common.Constants
{
    public class MsiPropertyConstants
    {
        public const string FAIL_MSI_PROPERTY = "FAIL";
        public const string PASSWORD_MSI_PROPERTY = "USERPASSWORD";
        public const string DATABASE_PASSWORD_MSI_PROPERTY = "DBPASSWORD";
       
        public const string USER_WITH_DOMAIN_MSI_PROPERTY = "SERVICEUSER";
        public const string RIM_NODE_TYPE_NONEXISTENT_MSI_PROPERTY = "RIMNODETYPE";
        public const string CENTRAL_REPOSITORY_MSI_PROPERTY = "CENTRALREPOSITORY";
        /// <summary>
        /// INSTALLDIR and DESKTOPSHORTCUT match the names on the BurnProperty attributes in
        /// CommonMsiProperties, as do FAIL and SKIPSTARTSERVICES; changing only one side breaks the
        /// match.
        /// </summary>
        public const string INSTALLATION_DIR_MSI_PROPERTY = "INSTALLDIR";
        public const string DESKTOP_SHORTCUT_MSI_PROPERTY = "DESKTOPSHORTCUT";
        public const string HOST_NAME_MSI_PROPERTY = "HOSTNAME";
        
        public const string SKIP_DATABASE_CONFIG_MSI_PROPERTY = "SKIPDBCONFIG";
        public const string SKIP_START_SERVICES_MSI_PROPERTY = "SKIPSTARTSERVICES";
        public const string TESTMODE_CONFIG_MSI_PROPERTY = "TESTMODE";
        
        public const string ISEMBEDDED_MSI_PROPERTY = "ISEMBEDDED";
        /// <summary>
        /// These two names carry a BUNDLE_PROPERTY suffix in code rather than MSI_PROPERTY.
        /// </summary>
        public const string DASHBOARD_BUNDLE_PROPERTY = "DASHBOARD";
        public const string VISUALIZATION_BUNDLE_PROPERTY = "VISUALIZATION";
    }
}
