/*
 * Internal contract that validates and washes a context's XRF key, controlled by a washOnly flag.
 */
namespace SelneTro.Common.Communication.Server
{
    internal interface IXrfKeyValidator
    {
        bool ValidateAndWashXrfKey(IHttpListenerContextWrapper context, bool washOnly);
    }
}
