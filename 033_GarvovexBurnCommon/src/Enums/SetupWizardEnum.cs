/*
 * Setup actions a wizard can run, with None as the zero default.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum SetupWizardEnum
    {
        None,
        QuickInstall,
        CustomInstall,
        Uninstall,
        Modify,
        Repair,
        RemovePatch
    }
}
