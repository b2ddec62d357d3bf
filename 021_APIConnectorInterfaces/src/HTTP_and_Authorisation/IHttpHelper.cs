using System;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
	/// <summary>
	/// Gets a fresh retry strategy from SetRetryStrategy's factory, since strategies hold
	/// per-request counters.
	/// </summary>
	public interface IHttpHelper
    {
        /// <summary>
        /// Allows for custom logic to execute AFTER default header values are configured.
        /// (normally, default header values set inside the helper will be overridden by values set in the begin response handler).
        /// </summary>
        event EventHandler<HttpHelperBeforeRequestEventArgs> ConfigureRequest;

        /// <summary>
        /// Overloads with and without state. The state object is passed on to the request handlers.
        /// </summary>
        string Get(string url);

        /// <summary>
        /// Executes a Get request on the default Url.
        /// </summary>
        string Get(string url, object state);

		string Post(string url, string postData);

		/// <summary>
		/// Executes a POST request on the default Url.
		/// </summary>
		string Post(string url, string postData, object state);

		/// <param name="method">POST PUT GET DELETE FILE</param>
		IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string url, object enclosedEntityStringOrByteArray = null, object state = null, RequestLoggingConfig callConfig = null);

		/// <summary>
		/// Supplies a function which will return a IRetryWebRequestStrategy which governs whether to retry HTTP requests.
		/// Use <see cref="APIConnectorInterfaces.HTTP_and_Authorisation.Retry.DontRetry"/> to disable retrying.
		/// Default is <see cref="APIConnectorInterfaces.HTTP_and_Authorisation.Retry.SimpleRetryWebRequestStrategy"/>.
		/// </summary>
		void SetRetryStrategy(Func<IRetryWebRequestStrategy> getStrategy);
    }
}
