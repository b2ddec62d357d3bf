/*
 * Error categories with values 0 to 16, and aliases that reuse them. UserCanceled is 16, separate
 * from UserExit at 4, so the two do not compare equal.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum BootstrapperApplicationErrorTypes
    {
        None,
        Undefined,
        Fatal,
        Environment,
        UserExit,
        ConfigurationUi,
        ProgressUi,
        SuccessSummaryUi,
        ErrorSummaryUi,
        Download,
        CommandLine,
        Ok = None,
        Unknown = Undefined,
        UserCanceled = 16,
        UserAction = UserCanceled,
        DownloadFailed = Download,
        ConfigurationEvent = ConfigurationUi,
        Success = 11,
        Child = 12,
        Version = 13,
        OperationsCritical = 14,
        FileError = 15
    }
}
