/*
 * Service states, with None as the zero default.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum ServiceStateEnum
    {
        None,
        Running,
        Stopped
    }
}
