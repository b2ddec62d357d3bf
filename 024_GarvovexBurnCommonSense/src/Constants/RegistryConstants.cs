/*
 * Registry key paths and value names, kept as strings.
 */
namespace Garvovex.Burn.Common.Sense.Constants
{
    public class RegistryConstants
    {
        /// <summary>
        /// {0} is a composite-format placeholder for the subkey under services, to be filled with
        /// string.Format.
        /// </summary>
        public const string HKLM_SERVICES_KEY = @"HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\services\{0}";
        public const string KEYNAME_IMAGEPATH = @"ImagePath";

        //Uninstall
        public const string DESKTOP_SHORTCUTS_KEY = @"HKEY_CURRENT_USER\Software\Garvovex";
        public const string DESKTOP_SHORTCUTS_VALUE_NAME = @"SenseDesktop_SHORTCUTS";

        //Bundles
        public const string DASHBOARD_BUNDLE_KEY = @"HKEY_CURRENT_USER\Software\Garvovex\Sense";
        public const string DASHBOARD_BUNDLE_VALUE_NAME = @"Dashboard-bundle";
        public const string VISUALIZATION_BUNDLE_KEY = @"HKEY_CURRENT_USER\Software\Garvovex\Sense";
        public const string VISUALIZATION_BUNDLE_VALUE_NAME = @"Visualization-bundle";
    }
}
