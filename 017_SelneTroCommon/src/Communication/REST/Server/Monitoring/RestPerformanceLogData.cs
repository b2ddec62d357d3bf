/*
 * Builds a log entry for one REST call: trace number, HTTP method, URL, resource type, method and
 * elapsed time. These are stored under six fixed column names that are passed to LogData along
 * with the proxy session id.
 */
using System.Globalization;
using System.Linq;
using SelneTro.Common.Logging;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
    public class RestPerformanceLogData : LogData
    {
        private const string TRACE_NUMBER = "tracenumber";
        private const string HTTP_METHOD = "httpmethod";
        private const string URL = "url";
        private const string RESOURCE_TYPE = "resourcetype";
        private const string METHOD = "method";
        private const string ELAPSED_MILLISECONDS = "elapsedmilliseconds";

        private static readonly string[] _columns = { TRACE_NUMBER, HTTP_METHOD, URL, RESOURCE_TYPE, METHOD, ELAPSED_MILLISECONDS };

        public RestPerformanceLogData(string traceNumber, string httpMethod, string url, string resourceType, string method, long elapsedMilliseconds,string proxySessionId)
            : base(proxySessionId, _columns)
        {
            this[TRACE_NUMBER] = traceNumber;
            this[HTTP_METHOD] = httpMethod;
            this[URL] = url;
            this[RESOURCE_TYPE] = resourceType;
            this[METHOD] = method;
            // Invariant culture keeps the number's text the same whatever the server's locale.
            this[ELAPSED_MILLISECONDS] = elapsedMilliseconds.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Lets subtypes add their own columns after the six standard ones. No standard values are
        /// set here, and additionalColumns must not be null because Concat throws on null.
        /// </summary>
        public RestPerformanceLogData(string proxySessionId, string[] additionalColumns, string[] additionalColumnsBefore = null)
            : base(proxySessionId, _columns.Concat(additionalColumns).ToArray(), additionalColumnsBefore)
        {
        }
    }
}
