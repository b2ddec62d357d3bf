namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Values are implicit, so inserting a member shifts the numbers of every member after it.
    /// </summary>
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
    }

}
