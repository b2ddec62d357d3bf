/*
 * Sends HTTP requests through HttpWebRequest inside a bounded retry loop. The public Get, Post and
 * MakeRequest all call MakeRequestWithRetries. It builds a retry strategy from the factory and
 * calls the private MakeRequest up to six times. That method creates the request, raises
 * ConfigureRequest so handlers can change it, lets an injected interceptor answer or observe it,
 * writes any body, and wraps the response. Only failures that carry web exception details are
 * retried or logged; other exceptions propagate unchanged. SetRetryStrategy and ConfigureRequest
 * handlers affect only requests made after they are set.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.Retry;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;


namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Public interface for all core classes (services and providers) in the QWC Engine to make HTTP calls
    /// Main method is MakeRequest, and Get/Post wrappers are provided for convenience.
    /// Retries configurable via SetRetryStrategy method, defaults to no retry.
    /// </summary>
    public class HttpHelper : IHttpHelper
    {
        private readonly IQwcLogger _logger;

        private readonly RequestLoggingConfig _defaultLoggingConfig;

        /// <summary>
        /// A factory rather than an instance, so each call builds its own strategy and state a
        /// strategy keeps across attempts does not carry over between calls.
        /// </summary>
        private Func<IRetryWebRequestStrategy> _createRetryStrategy;


        public HttpHelper(IQwcLogger logger, bool logFinalError)
        {
            _logger = logger;
            // Used whenever a call passes no RequestLoggingConfig; its LogError decides whether
            // the final failure is written as an Error log.
            _defaultLoggingConfig = RequestLoggingConfig.LogFinalError(logFinalError);

            // defaults
            _createRetryStrategy = DontRetry.Get;
        }


        public void SetRetryStrategy(Func<IRetryWebRequestStrategy> getStrategy)
        {
            _createRetryStrategy = getStrategy;
        }


        // Add event handlers and set retry strategy before making a request
        public event EventHandler<HttpHelperBeforeRequestEventArgs> ConfigureRequest;


        public string Get(string url)
        {
            // Passes null state, so ConfigureRequest handlers and the interceptor receive no state
            // object.
            return ((IHttpHelper)this).Get(url, null);
        }


        public string Post(string url, string postData)
        {
            return ((IHttpHelper)this).Post(url, postData, null);
        }


        public string Get(string url, object state)
        {
            // GET sends no body; the empty string is ignored because only POST, PATCH and PUT
            // write postData.
            return MakeRequestWithRetries(eHTTPMethod.GET, url, "", state, null).ReadString();
        }


        public string Post(string url, string postData, object state)
        {
            return MakeRequestWithRetries(eHTTPMethod.POST, url, postData, state, null).ReadString();
        }


        /// <summary>
        /// Makes a request, waiting for the unlock flag and adding the request count.
        /// Retries up to 6 attempts, as decided by the retry strategy.
        /// </summary>
        public IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string url, object enclosedEntityStringOrByteArray, object state, RequestLoggingConfig callConfig)
        {
            return MakeRequestWithRetries(method, url, enclosedEntityStringOrByteArray, state, callConfig);
        }


        /// <summary>
        /// Total attempts including the first, so a request is retried at most five times.
        /// </summary>
        private const int _maxTries = 6;


        private IHttpHelperBasicResponse MakeRequestWithRetries(eHTTPMethod method, string url, object postData, object state, RequestLoggingConfig loggingConfig)
        {
            RequestLoggingConfig localLoggingConfig = loggingConfig ?? _defaultLoggingConfig;
            // One strategy instance serves every attempt of this call.
            IRetryWebRequestStrategy retryStrategy = _createRetryStrategy();

            for (int tryNumber = 0; tryNumber < _maxTries; tryNumber++)
            {
                int attemptCount = tryNumber + 1;
                // A new stopwatch for each attempt, so the elapsed time given to the strategy and
                // logged as responseTime covers only this attempt.
                var stopwatch = Stopwatch.StartNew();

                try
                {
                    return MakeRequest(method, url, postData, state, attemptCount);
                }
                catch (Exception ex)
                {
                    double responseTime = stopwatch.Elapsed.TotalMilliseconds;

                    // Finding web exception details is what decides whether a failure can be
                    // retried at all.
                    var webEx = WebExceptionDetails.FindAndParseWebException(ex);
                    if (webEx == null)
                    {
                        // Not the kind of exception we're expecting therefore let a higher level handle it.
                        throw;
                    }

                    // On the sixth attempt the strategy is not asked; retryDetails stays NoRetry
                    // and the failure is final.
                    bool finalAttempt = attemptCount == _maxTries;
                    RetryDetails retryDetails = RetryDetails.NoRetry;

                    if (!finalAttempt)
                    {
                        // A strategy that throws is treated as a no-retry answer, so its error
                        // never replaces the original request failure.
                        try
                        {
                            retryDetails = retryStrategy.ShouldRetry(stopwatch.Elapsed, webEx);
                            _logger.Trace(this, string.Format("{0} returned shouldRetry={1} for {2}.", retryStrategy.GetType().Name, retryDetails.ShouldRetry, webEx.GetAsSummaryString()));
                        }
                        catch (Exception e2)
                        {
                            retryDetails = RetryDetails.NoRetry;
                            _logger.Warn(this, e2, retryStrategy.GetType().Name + " errored for " + webEx.GetAsSummaryString() + ".");
                        }
                    }

                    string message = $"Failed on attempt {attemptCount} to {method}.";
                    // Example: if the strategy says retry after attempts 1 to 5 and attempt 6 also
                    // fails, this branch throws with "Failed on attempt 6 to GET."
                    if (finalAttempt || !retryDetails.ShouldRetry)
                    {
                        // One last log, and signal the exception.
                        if (localLoggingConfig.LogError(webEx.StatusCode))
                        {
                            string fullMessage = message + " " + webEx.GetAsSummaryString();
                            _logger.Error(this, ex, fullMessage, GetAdditionalInfo(webEx, attemptCount, url, method, responseTime));
                        }

                        // Thrown whether or not the error was logged, with the original exception
                        // as the inner exception and its message appended.
                        throw new APIConnectorException(message + " (" + ex.Message + ")", this, ex, GetAdditionalInfo(webEx, attemptCount, url, method, responseTime));
                    }

                    string logMessage = message + " Will try again. " + webEx.GetAsSummaryString();
                    _logger.Info(this, logMessage, GetAdditionalInfo(webEx, attemptCount, url, method, responseTime));

                    // wait, and then try again.
                    Thread.Sleep(retryDetails.WaitInMs);
                }
            }

            // Although this is marked as unreachable by the compiler, ReSharper does not get that right and therefore provides a warning (which is ignorable).
            var summaryAdditionalInfo = new AdditionalInfo()
                .Add("url", StringHelpers.CensorCommonSensitiveUrlParams(url))
                .Add("method", method);
            // Each pass either returns or throws, and attempt six is always final, so the loop
            // never ends normally.
            throw new APIConnectorException("THIS SHOULD NEVER BE REACHED: Failed on all attempts to " + method, this, summaryAdditionalInfo);
        }


        /// <summary>
        /// Collects diagnostics for logs and exceptions; the URL is censored and sensitive response
        /// headers are left out.
        /// </summary>
        private AdditionalInfo GetAdditionalInfo(WebExceptionDetails webException, int currentAttempt, string url, eHTTPMethod method, double responseTime)
        {
            var info = new AdditionalInfo()
                .Add("attempt", currentAttempt)
                .Add("maxAttempts", _maxTries)
                .Add("StatusCode", webException.StatusCode == null ? "NULL" : webException.StatusCode.ToString())
                .Add("WebExceptionStatus", webException.WebException?.Status)
                .Add("url", StringHelpers.CensorCommonSensitiveUrlParams(url))
                .Add("method", method)
                .Add("responseTime", Parsing.FormatToPointDecimal(responseTime));

            info.Add("responseContentType", webException.ContentType);

            foreach (var header in webException.Headers)
            {
                // Each header name is checked against the sensitive list with EXT_AreSameLetters;
                // a matching header never reaches the additional info.
                bool isSensitiveHttpHeader = CONSTS.SENSITIVE_HTTP_HEADERS.Any(a => a.EXT_AreSameLetters(header.Key));
                if (!isSensitiveHttpHeader)
                {
                    info.Add("HTTPHeader_" + header.Key, header.Value);
                }
            }

            return info;
        }


        private IHttpHelperBasicResponse MakeRequest(eHTTPMethod method, string url, object postData, object state, int attempt)
        {
            var request = Web.CreateWebRequestWithProxyAndOtherDefaults(url);
            // Handlers run before the method is set and before the interceptor, and they receive
            // the attempt number.
            ConfigureWebRequest(request, state, attempt);

            // Set after the handlers run, so any method a handler assigns is overwritten.
            request.Method = method.ToString();

            if (Injected.ApiRequestInterceptor != null)
            {
                // A non-null response replaces the network call entirely: no body is written and
                // the after-request hook is not called.
                var response = Injected.ApiRequestInterceptor.OnBeforeRunningHTTPRequest(method, url, postData, state, attempt);
                if (response != null)
                {
                    return response;
                }
            }

            _logger.LogToTestOnly(this, $"About to make attempt {attempt} to {method} to {StringHelpers.CensorCommonSensitiveUrlParams(url)}");

            switch (method)
            {
                case eHTTPMethod.POST:
                case eHTTPMethod.PATCH:
                case eHTTPMethod.PUT:
                    // A null body for these methods becomes an empty string, which gives
                    // ContentLength 0 and an empty body.
                    if (postData == null)
                    {
                        postData = "";
                    }

                    byte[] bytes = null;
                    if (postData is string)
                    {
                        bytes = Encoding.UTF8.GetBytes((string)postData);
                    }
                    else if (postData is byte[])
                    {
                        bytes = (byte[])postData;
                    }

                    // A body that is neither a string nor a byte array is not sent, and
                    // ContentLength is not set.
                    if (bytes != null)
                    {
                        request.ContentLength = bytes.Length;

                        using (var stream = request.GetRequestStream())
                        {
                            stream.Write(bytes, 0, bytes.Length);
                            stream.Close();
                        }
                    }

                    break;
            }

            var stopwatch = Stopwatch.StartNew();
            // HttpWebRequest.GetResponse throws WebException for error status codes, and that
            // exception lands in the retry loop's catch.
            var result = new HttpHelperBasicResponse(request.GetResponse(), request.CookieContainer);
            // Diagnostic logging to find timeouts.
            _logger.Trace(this, $"[API] HttpWebRequest.GetResponse() took {stopwatch.ElapsedMilliseconds}ms");

            if (Injected.ApiRequestInterceptor != null)
            {
                // The after-request hook receives the wrapped response that is returned.
                Injected.ApiRequestInterceptor.OnAfterRunningHTTPRequest(method, url, postData, state, attempt, result);
            }

            _logger.LogToTestOnly(this, $"Made attempt {attempt} to {method} to {StringHelpers.CensorCommonSensitiveUrlParams(url)}");

            return result;
        }


        private void ConfigureWebRequest(HttpWebRequest request, object state, int attemptNumber)
        {
            // With no subscribers this does nothing.
            ConfigureRequest?.Invoke(this, new HttpHelperBeforeRequestEventArgs(request, attemptNumber, state));
        }
    }
}
