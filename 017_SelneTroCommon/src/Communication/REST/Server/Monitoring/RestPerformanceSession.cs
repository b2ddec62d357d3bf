/*
 * Times a single REST request: Start stores the request and restarts the stopwatch, and End stops
 * it. End then builds a debug log record from the request, ParsedMethod and trace number, and
 * passes the method, response status and elapsed time to the counter pool. Restart lets one
 * instance be reused for successive requests.
 */
using System.Diagnostics;
using SelneTro.Common.Communication.Server;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.REST.Server.Monitoring
{
	public class RestPerformanceSession:  Loggable, IRestPerformanceSession
	{
		/// <summary>
		/// May stay null; End then logs empty resource type and route.
		/// </summary>
		public ParsedMethod ParsedMethod { get; set; }
		private IHttpListenerRequestWrapper _request;
		private readonly IRestPerformanceCounterPool _restPerformanceCounterPool;
		
		private readonly Stopwatch timer = new Stopwatch();

		public RestPerformanceSession(IQSLogManager logManager,
			IRestPerformanceCounterPool restPerformanceCounterPool)
			: base(Facility.Performance, logManager)
		{
			_restPerformanceCounterPool = restPerformanceCounterPool;
		}

		public void Start(IHttpListenerRequestWrapper httpRequest)
		{
			_request = httpRequest;
			timer.Restart();
		}

		public void End(IHttpListenerResponseWrapper httpResponse, string traceNumber)
		{
			// Stopped first so the log record and the counters see the same elapsed value.
			timer.Stop();

			// Writing to log
			var resourceTypeName = ParsedMethod != null? ParsedMethod.ResourceType.Name : string.Empty;
			var route = ParsedMethod != null ? ParsedMethod.URITemplate : string.Empty;
			var httpMethod = _request != null ? _request.HttpMethod : string.Empty;
			var requestUrl = _request != null ? _request.Url.ToString() : string.Empty;

			// The proxy session header is used only when present and non-blank; otherwise an empty
			// string is logged.
			var proxySession =  _request != null && _request.Headers!=null && !string.IsNullOrWhiteSpace(_request.Headers["X-Garvovex-ProxySession"]) ?
				_request.Headers["X-Garvovex-ProxySession"] : string.Empty;
			
			// If Start was never called, httpMethod is empty and no method counter matches, so
			// only the status counter can be incremented.
			var logData = new RestPerformanceLogData(
				traceNumber ?? string.Empty,
				httpMethod,
				requestUrl,
				resourceTypeName,
				route, 
				timer.ElapsedMilliseconds,
				proxySession);

		    Log.Debug(logData, "API Performance");

			// Update counters
			_restPerformanceCounterPool.UpdateHttpStatusCodeCounters(httpMethod, (System.Net.HttpStatusCode)httpResponse.StatusCode, timer.ElapsedMilliseconds);
		}
	}
}
