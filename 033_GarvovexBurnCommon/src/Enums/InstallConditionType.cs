/*
 * Starts at 1, so the zero default names no member.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum InstallConditionType
    {
        BlockIfPropertyHasSpecifiedValueReader = 1,
        BlockIfPropertyHasSpecifiedValue = BlockIfPropertyHasSpecifiedValueReader
    }
}
