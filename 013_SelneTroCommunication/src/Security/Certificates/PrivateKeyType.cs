/*
 * Private key kinds: CNG or CAPI, else NoAccess, NotSupported or Unknown.
 */
namespace SelneTro.Communication.Security.Certificates
{
    public enum PrivateKeyType
    {
        Cng,
        Capi,
        NoAccess,
        NotSupported,
        Unknown
    }
}
