/*
 * Buttons the pages raise, with values 0 to 15.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ButtonEnum
    {
        Back,
        Cancel,
        Next,
        Finish,
        QuickInstall,
        CustomInstall,
        Uninstall,
        Install,
        Modify,
        Apply,
        Repair,
        Summary,
        // Second spellings the pages and flows use for the same buttons
        BackButton = Back,
        Previous = Back,
        CancelButtonPressed = Cancel,
        /// <summary>
        /// Shares Apply's value 9, not Next's 2. Likewise, Quick shares Install's 7, not
        /// QuickInstall's 4.
        /// </summary>
        NextButtonPressed = Apply,
        Quick = Install,
        Custom = CustomInstall,
        Remove = Uninstall,
        Proceed = 12,
        Exit = 13,
        LocalStorage = 14,
        SharedPersistence = 15
    }

}
