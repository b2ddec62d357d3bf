/*
 * Lists symmetric cipher names; None is 0 and therefore the enum's default value.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public enum CipherName
    {
        None,
        AES,
        Twofish,
        Blowfish,
        DESEDE,
        IDEA,
        RC4
    }
}
