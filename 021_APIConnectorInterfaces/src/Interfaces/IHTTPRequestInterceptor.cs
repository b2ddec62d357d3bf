using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.SynchronisationAndThrottling.Throttling;
using APIConnectorInterfaces.HTTP_and_Authorisation;

namespace APIConnectorInterfaces.Interfaces
{
    /// <summary>
    /// Used internally to intercept and override Http requests passed to connectors.
    /// </summary>
    public interface IHTTPRequestInterceptor
    {
        /// <summary>
        /// Called before running the request.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="url"></param>
        /// <param name="postData"></param>
        /// <param name="state">may be null</param>
        /// <param name="attempt">The sequential number designating which attempt.  First attempt is 0.   Total number of attempts = MaxRetries + 1.</param>
        /// <returns>Returns http response if should intercept</returns>
        IHttpHelperBasicResponse OnBeforeRunningHTTPRequest(eHTTPMethod method,string url,object postData,object state,int attempt);

        /// <summary>
        /// Called after every attempt with its result, including attempts whose response came from
        /// OnBeforeRunningHTTPRequest.
        /// </summary>
        void OnAfterRunningHTTPRequest(eHTTPMethod method, string url, object postData, object state, int attempt,IHttpHelperBasicResponse result);
    }
}
