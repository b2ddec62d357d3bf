/*
 * Three database sources: a new database, an existing one, or a dump.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum DatabaseTypeEnum
    {
        NewDatabase,
        ExistingDatabase,
        DatabaseDump
    }
}
