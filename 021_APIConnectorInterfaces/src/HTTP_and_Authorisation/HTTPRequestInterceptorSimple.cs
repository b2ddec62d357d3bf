using System;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    /// <summary>
    /// Useful for testing. Allows the generic API to be overrendered at a low level!
    /// </summary>
    public class HTTPRequestInterceptorSimple : IHTTPRequestInterceptor
    {
        public Func<string, IHttpHelperBasicResponse> RunRequest { get; set; }

        /// <summary>
        /// Every request is answered by RunRequest using only the url; method, body, state and
        /// attempt are ignored, and RunRequest must be set first.
        /// </summary>
        public IHttpHelperBasicResponse OnBeforeRunningHTTPRequest(eHTTPMethod method, string url, object postData, object state, int attempt)
        {
            return RunRequest(url);
        }

        public void OnAfterRunningHTTPRequest(eHTTPMethod method, string url, object postData, object state, int attempt, IHttpHelperBasicResponse result)
        {
        }
    }
}
