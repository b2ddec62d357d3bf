/*
 * Desktop upgrade options; shortcut creation stays false unless set explicitly.
 */
namespace Garvovex.Burn.Common.Config
{
    public class RunSetupDesktopUpgradeConfiguration
    {
        public bool CreateDesktopShortcuts { get; set; }
    }
}
