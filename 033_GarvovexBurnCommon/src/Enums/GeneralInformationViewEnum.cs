namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// Set the enums in the same order we are doing detections in the installation. On top the first, and at the bottom the last.
    /// Some of these enums are name idententical to the programs to detect. That is intentionally.
    /// </summary>
    public enum GeneralInformationViewEnum
    {
        /// <summary>
        /// Undefined is 0, the value of an unset field.
        /// </summary>
        Undefined = 0,

        //Used during the first installation boot. 
		ReadyToPatch=1,

        //These following Enums is used when we run the second installation.
        ReadyToUninstall = 2,
        ReadyToUninstallPatch = 3,
        ReadyToRepair = 4,

        //These following Enums is used when we have completed the second installation.
        InstallSummary = 5,
        PatchSummary = 6,
        UpgradeSummary = 7,
        ModifySummary = 8,
        RepairSummary = 9,
        UninstallSummary = 10,
        UninstallPatchSummary = 11,

        //Used during the first installation boot when exceptions are encountered
        InstallErrorSummary = 12,
        /// <summary>
        /// Error summaries take 12 to 18 and fallbacks take 19 to 22, so a value's range tells
        /// which group it is in.
        /// </summary>
        UpgradeErrorSummary = 13,
        PatchErrorSummary = 14,

        //These following Enums is used when we run the second installation and we have completed the second installation with erors.
        ModifyErrorSummary = 15,
        RepairErrorSummary = 16,
        UninstallErrorSummary =17,
        UninstallPatchErrorSummary =18,

        //These are some fallback enums that is used when we encounter some kind of catastrophic error. They are also some fallbacks, they should not be used in a regular pass.
        ConfigurationUiErrorSummary=19,
        ProgressUiErrorSummary=20,
        SuccessSummaryUiFallbackSummary =21,
        ErrorSummaryUiFallbackSummary = 22,
        /// <summary>
        /// Takes 23, the next free number. Numbers are explicit, so any new member needs its own
        /// unused value.
        /// </summary>
        ReadyToMinorUpgrade = 23
    }
}
