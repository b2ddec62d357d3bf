/*
 * Selects the SSL level of a connection; None and Unsecure are aliases of NoSsl, value 0.
 */
namespace SelneTro.Communication.Communication.Security
{
    public enum SslConnection
    {
        NoSsl,
        SslNoClientValidation,
        FullSsl,
        None = NoSsl,
        Unsecure = NoSsl
    }
}
