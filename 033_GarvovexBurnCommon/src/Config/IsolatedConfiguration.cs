/*
 * Holds install settings for an isolated setup; the constructor turns off shortcuts, service start
 * and user name and marks it a central repository, while InstallPath stays null until set.
 */
namespace Garvovex.Burn.Common.Config
{
    public class IsolatedConfiguration
    {
        public IsolatedConfiguration()
        {
            CreateDesktopShortcuts = false;
            StartServicesWhenInstallationHasCompleted = false;
            UseUserName = false;
            IsCentralRepository = true;
        }

        public string InstallPath { get; set; }
        public bool CreateDesktopShortcuts { get; set; }
        public bool StartServicesWhenInstallationHasCompleted { get; set; }
        public bool UseUserName { get; set; }
        public bool IsCentralRepository { get; set; }
    }
}
