/*
 * Two command choices, NETSH and CERT_UTIL, valued 0 and 1.
 */
namespace SelneTro.Communication.Security
{
    public enum Command
    {
        NETSH,
        CERT_UTIL
    }
}
