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
        CommandLine
    }
}
