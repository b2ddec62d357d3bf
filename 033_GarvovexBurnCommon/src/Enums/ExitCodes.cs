/*
 * Process exit codes: zero for success and negative values for failures. Codes -1 to -27 are each
 * used by one primary name, and the larger negatives sit in separate blocks. The second spellings
 * share existing values, so turning a shared value into text may give either name.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ExitCodes
    {
        /// <summary>
        /// Unknown is -1000, not zero, so an unset field reads as Success.
        /// </summary>
        Unknown = -1000,
        Success = 0,
        GeneralFatalError = -1,
        CommandLineParsingError = -2,
        NotImplementedError = -3,
        Downgrade = -4,
        MalformedBundleXml = -5,
        InstallConditionNotMet = -6,
        UnknownUpgradeScenario = -7,
        PendingRebootMustBeAppliedFirst = -8,
        PatchRunWithNoBaselineInstalled = -9,
        DisallowedSetupProcessRunning = -10,
        UnsupportedMinorUpgradeError = -11,
        InvalidPolicy = -12,
        UserValidationFailed = -13,
        DatabaseSuperuserPasswordValidationError = -14,
        NotSupportedError = -15,
        HostNameFromCertificateRetrievalError = -16,
        InconsistentUpgrade = -17,
        GeneralSilentWorkflowError = -18,
        OsBitnessNotSupported = -19,
        OsTooOld = -20,
        OsTypeNotSupported = -21,
        

        //Windows Installer Errors
        DiskSpace = -1601,
        UserExit = -1602,

        
        //Dark ErrorCode
        UnknownDarkProcessException = -7777,
        

        //MSU Package errors
        PatchIsSuperseeded = -22,
        /// <summary>
        /// PatchIsSuperseeded above and this code use different numbering: -22 continues the
        /// sequence of own codes, while -1335 does not.
        /// </summary>
        CabIsCorrupt = -1335,
        // Second spellings of the codes above
        ExceptionGeneral = GeneralFatalError,
        CommandLineArgumentNotFound = CommandLineParsingError,
        NotImplemented = NotImplementedError,
        ProductDowngrade = Downgrade,
        ResumeRebootRequired = PendingRebootMustBeAppliedFirst,
        PatchNeedsBaseline = PatchRunWithNoBaselineInstalled,
        MinorUpgrade = UnsupportedMinorUpgradeError,
        MixedBundleUpgradeTypes = InconsistentUpgrade,
        InvalidBitness = OsBitnessNotSupported,
        OsVersionNotSupported = OsTooOld,
        BundleInvalidOs = OsTypeNotSupported,
        InsufficientSpace = DiskSpace,
        CabinetExtractionFailed = CabIsCorrupt,
        /// <summary>
        /// Continues the own codes after -22, so the next unused own code is -28.
        /// </summary>
        PatchIsCascadingUpdate = -23,
        ErrorSystemRequirementsNotMet = -24,
        CertificateValidationInValidCert = -25,
        InvalidCertificateFoundExceptionConfiguration = -26,
        InvalidCertificateFoundExceptionNoCertificatesFound = -27
    }
}
