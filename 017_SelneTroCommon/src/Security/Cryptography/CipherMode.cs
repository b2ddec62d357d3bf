/*
 * Lists cipher modes; None is 0 and therefore the enum's default value.
 */
namespace SelneTro.Common.Security.Cryptography
{
    public enum CipherMode
    {
        None,
        SIC,
        CBC
    }
}
