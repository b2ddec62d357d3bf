/*
 * Desktop install options; CreateDesktopShortcuts is false until a caller sets it.
 */
namespace Garvovex.Burn.Common.Config
{
    public class RunSetupDesktopInstallConfiguration
    {
        public bool CreateDesktopShortcuts { get; set; }
    }
}
