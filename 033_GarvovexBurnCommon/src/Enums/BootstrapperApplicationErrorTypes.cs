namespace Garvovex.Burn.Common.Enums
{
    /// <summary>
    /// None is the default value 0; Undefined is a separate member.
    /// </summary>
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
        UserCanceled = UserExit,
        UserAction = UserExit,
        DownloadFailed = Download,
        ConfigurationEvent = ConfigurationUi,
        Success,
        Child,
        Version,
        OperationsCritical,
        FileError
    }
}
