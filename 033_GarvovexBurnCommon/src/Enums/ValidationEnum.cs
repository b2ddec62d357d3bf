/*
 * Result of a check. NotRun is zero, so an unset value means the check has not run.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ValidationEnum
    {
        NotRun,
        Pass,
        Error
    }
}
