namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Default, not a kind of work, is the 0 value an unset field holds.
    /// </summary>
    public enum ProgressTypeEnum
    {
        Default,
        Installation,
        Uninstallation,
        MajorUpgrade,
        Modification,
        Repair,
        Patch,
        Rollback,
        BundleUnregistration,
        ProcessingPrerequisite,
        Download,
        Staging,
        PostPatchUninstallReactivation,
        RemovingPatch,
        ReapplyingPatch
    }
}
