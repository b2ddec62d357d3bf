/*
 * Local or shared persistence; DEFAULT and SHARED alias those two values.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum PersistenceModeEnum
    {
        LocalPersistence,
        SharedPersistence,
        DEFAULT = LocalPersistence,
        SHARED = SharedPersistence
    }
}
