/*
 * Builds one performance log record for a request as six named columns: trace number, HTTP method,
 * URL, resource type, method and elapsed milliseconds. The column list and the proxy session id go
 * to the base LogData, and each value is then stored through its indexer. The parameterless
 * constructor gives an empty record with the same columns and a null session id.
 */
using System.Globalization;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
    public class QrsPerformanceLogData : Logging.LogData
    {
        /// <summary>
        /// The constants declared below can be used here because const values are fixed at compile
        /// time.
        /// </summary>
        private static readonly string[] _columns =
        {
            TRACE_NUMBER,
            HTTP_METHOD,
            URL,
            RESOURCE_TYPE,
            METHOD,
            ELAPSED_MILLISECONDS
        };

        private const string TRACE_NUMBER = "tracenumber";
        private const string HTTP_METHOD = "httpmethod";
        private const string URL = "url";
        private const string RESOURCE_TYPE = "resourcetype";
        private const string METHOD = "method";
        private const string ELAPSED_MILLISECONDS = "elapsedmilliseconds";

        public QrsPerformanceLogData(string traceNumber, string httpMethod, string url, string resourceType,
            string method, long elapsedMilliseconds, string proxySessionId) : base(proxySessionId, _columns, null)
        {
            this[TRACE_NUMBER] = traceNumber;
            this[HTTP_METHOD] = httpMethod;
            this[URL] = url;
            this[RESOURCE_TYPE] = resourceType;
            this[METHOD] = method;
            // Invariant culture keeps the number's text the same whatever the machine's locale.
            this[ELAPSED_MILLISECONDS] = elapsedMilliseconds.ToString(CultureInfo.InvariantCulture);
        }

        public QrsPerformanceLogData() : base(null, _columns, null)
        {
        }
    }
}
