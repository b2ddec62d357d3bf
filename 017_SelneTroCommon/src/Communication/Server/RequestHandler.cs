
/*
 * Holds a request-handling delegate together with a flag for whether XRF validation is required;
 * both can be reassigned after construction.
 */
namespace SelneTro.Common.Communication.Server
{
	public class RequestHandler : IRequestHandler
    {
        public HttpConnectionHandler.HandleRequest HandleRequest { get; set; }
        public bool RequireXRFValidation { get; set; }

        /// <summary>
        /// Stores both arguments as given, without checking the delegate for null.
        /// </summary>
        public RequestHandler(HttpConnectionHandler.HandleRequest handleRequest, bool requireXRFValidation)
        {
            HandleRequest = handleRequest;
            RequireXRFValidation = requireXRFValidation;
        }
    }
}
