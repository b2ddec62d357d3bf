/*
 * Three service states; Initializing is zero and so the value of an unset state.
 */
namespace SelneTro.Common.Communication.Services
{
    public enum QrsServiceState
    {
        Initializing,
        CertificatesNotInstalled,
        Running
    }
}
