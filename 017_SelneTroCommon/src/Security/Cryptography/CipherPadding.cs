/*
 * Lists padding choices; None is 0, the default, and PKCS7 is 1.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public enum CipherPadding
    {
        None,
        PKCS7
    }
}
