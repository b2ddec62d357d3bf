/*
 * Pairs a request-handling delegate with a flag requiring XRF validation.
 */
namespace SelneTro.Common.Communication.Server
{
    public interface IRequestHandler
    {
        HttpConnectionHandler.HandleRequest HandleRequest { get; set; }
        bool RequireXRFValidation { get; set; }
    }
}
