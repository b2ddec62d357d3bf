/*
 * Central is zero, so an unset role reads as Central.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum RepositoryRoleTypeEnum
    {
        Central,
        Rim
    }
}
