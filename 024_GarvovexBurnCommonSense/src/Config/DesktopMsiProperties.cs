/*
 * Holds the desktop installer's MSI property values on top of the common set. Each BurnProperty
 * attribute names the MSI property and its kind, and the names match DesktopMsiPropertyConstants.
 * The two constructors differ only in whether the desktop shortcut flag arrives as a bool or as a
 * string.
 */
using Garvovex.Burn.Common.Attributes;
using Garvovex.Burn.Common.Config;
using System;

namespace Garvovex.Burn.Common.Sense.Config
{
    [Serializable]
    public class DesktopMsiProperties : CommonMsiProperties
    {
        [BurnProperty("STORAGEPATH", BurnPropertyType.String)]
        public string Storagedir { get; set; }

        [BurnProperty("CUSTOMPATH", BurnPropertyType.Boolean)]
        public string CustomPath { get; set; }

        [BurnProperty("DASHBOARD", BurnPropertyType.Boolean)]
        public bool InstallDashboardBundle { get; set; }

        [BurnProperty("VISUALIZATION", BurnPropertyType.Boolean)]
        public bool InstallVisualizationBundle { get; set; }


        /// <summary>
        /// Chains to the bool overload: empty install and storage paths, no bundles, and shortcuts
        /// on.
        /// </summary>
        public DesktopMsiProperties()
            : this(string.Empty, string.Empty, false, false, true)
        {
        }

        public DesktopMsiProperties(string installDir, string storageDir, bool dashboardBundle, bool visualizationBundle, bool desktopShortcuts = true)
        {
            DesktopShortcuts = desktopShortcuts;
            Installdir = installDir;
            Storagedir = storageDir;
            // Both constructors start CustomPath empty; neither takes it as an argument.
            CustomPath = string.Empty;
            InstallDashboardBundle = dashboardBundle;
            InstallVisualizationBundle = visualizationBundle;
        }

        /// <summary>
        /// The shortcut flag is set only when the string is exactly "1", so "0", "true" or "01" all
        /// turn shortcuts off.
        /// </summary>
        public DesktopMsiProperties(string installDir, string storageDir, bool dashboardBundle, bool visualizationBundle, string desktopShortcuts = "1")
        {
            Installdir = installDir;
            Storagedir = storageDir;
            DesktopShortcuts = desktopShortcuts.Equals("1");
            CustomPath = string.Empty;
            InstallDashboardBundle = dashboardBundle;
            InstallVisualizationBundle = visualizationBundle;
        }
    }
}
