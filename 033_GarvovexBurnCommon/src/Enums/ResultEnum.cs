/*
 * Outcomes. SuccessWithWarning equals Warning, and RestartRequired equals CompleteRestartRequired,
 * so each pair compares equal.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ResultEnum
    {
        Unknown=0,
        Error=1,
        Warning=2,
        Success=3,
        SuccessWithWarning = Warning,
        Complete = 4,
        CompleteRestartRequired = 5,
        RestartRequired = CompleteRestartRequired
    }
}
