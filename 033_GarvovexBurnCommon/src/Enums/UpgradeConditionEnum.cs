/*
 * Upgrade rules. Values 1 to 4 each have a second spelling, and 5 and 6 follow them. Unknown is
 * zero, the value of an unset field.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum UpgradeConditionEnum
    {
        Unknown = 0,
        MinimumVersion = 1,
        DisableAllUpgrades = 2,
        SpecificVersion = 3,
        DisableAllNonPatchMinorUpgrades = 4,
        BlockingMinVersion = MinimumVersion,
        NoUpgradesFlag = DisableAllUpgrades,
        SpecificVersionNotAllowed = SpecificVersion,
        AllowOnlyPatchUpgradesFlag = DisableAllNonPatchMinorUpgrades,
        DetectCurrentBundleAndUpgradeOtherBundles = 5,
        DetectOnlyThisBundleAndDowngradeOtherBundles = 6
    }
}
