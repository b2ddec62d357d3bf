/*
 * String constants naming command-line options. The dashboard, visualization and bundle-install
 * options each have a full, a short and an abbreviated spelling, stored as separate constants.
 */
namespace Garvovex.Burn.Common.Sense.Config.Bundle
{
    public class DesktopCommandLineConstants
    {
        public const string DESKTOP_STORAGE_PATH = "storagepath";
        /// <summary>
        /// A caller that accepts every spelling of an option has to compare against all three of
        /// its constants.
        /// </summary>
        public const string INSTALL_DASHBOARD_BUNDLE = "dashboard";
        public const string INSTALL_DASHBOARD_BUNDLE_SHORT = "dash";
        public const string INSTALL_DASHBOARD_BUNDLE_ABBREVIATED = "da";
        public const string INSTALL_VISUALIZATION_BUNDLE = "visualization";
        public const string INSTALL_VISUALIZATION_BUNDLE_SHORT = "visual";
        public const string INSTALL_VISUALIZATION_BUNDLE_ABBREVIATED = "vi";
        public const string BUNDLE_INSTALL = "bundleinstall";
        public const string BUNDLE_INSTALL_SHORT = "binstall";
        public const string BUNDLE_INSTALL_ABBREVIATED = "bi";
        public const string ACCEPT_EULA = "accepteula";
    }
}
