/*
 * Md5 is zero, so an unset value reads as Md5, not Unknown.
 */
namespace Garvovex.Burn.Common.Enums
{
    public enum EncryptionEnum
    {
        Md5 = 0,
        Trust = 1,
        Unknown = 2
    }
}
