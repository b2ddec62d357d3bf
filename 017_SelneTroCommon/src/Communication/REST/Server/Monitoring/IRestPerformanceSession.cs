using SelneTro.Common.Communication.Server;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
    /// <summary>
    /// Adapter responsible for invoking all performance counters, needed when using Rest Performance Counter Pool
    /// </summary>
    public interface IRestPerformanceSession
    {
        /// <summary>
        /// Start and End bracket one request, and ParsedMethod is set between them once routing has
        /// matched.
        /// </summary>
        void Start(IHttpListenerRequestWrapper httpRequest);
        /// <summary>
        /// The trace number is taken here so counter updates can be tied to the request's log
        /// entries.
        /// </summary>
        void End(IHttpListenerResponseWrapper httpResponse, string traceNumber);
        ParsedMethod ParsedMethod { get; set; }
    }
}
