/*
 * Holds the server options shared by the setup runs; the constructor makes the install central
 * with a desktop shortcut and no bundles, and the remaining flags default to false.
 */
using Garvovex.Burn.Localization;
using System.Security;

namespace Garvovex.Burn.Common.Config
{
    public class RunSetupCommonServerConfiguration
    {
        public RunSetupCommonServerConfiguration()
        {
            IsCentral = true;
            CreateDesktopShortcut = true;
            InstallDashboardBundle = false;
            InstallVisualizationBundle = false;
            BundleInstall = false;
        }

        /// <summary>
        /// Derived, never stored: false when ServiceUser is null, empty or still equals the example
        /// text of the domain view, otherwise true; for example an empty string gives false and any
        /// typed account name gives true.
        /// </summary>
        public bool UseUsername
        {
            get
            {
                if (ServiceUser == CommonStrings.DOMAIN_VIEW_USERNAME_EXAMPLE_TEXT || string.IsNullOrEmpty(ServiceUser))
                {
                    return false;
                }

                return true;
            }
        }

        public bool IsCentral { get; set; }

        public bool CreateDesktopShortcut { get; set; }

        public bool SkipStartServices { get; set; }

        public string ServiceUser { get; set; }

        public SecureString ServiceUserPassword { get; set; }

        public string InstallDestination { get; set; }

        public bool CollectData { get; set; }
        public bool InstallDashboardBundle { get; set; }
        public bool InstallVisualizationBundle { get; set; }
        public bool BundleInstall { get; set; }

        public string InstallerId { get; set; }
    }
}
