/*
 * Calls a request delegate up to maxRetries + 1 times and stops at the first success. A failure is
 * rethrown unless it contains a web exception, attempts remain and the retry check returns true.
 * The factory checks sleep before returning true, so the delay between attempts happens inside the
 * check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    /// <summary>
    /// Call Run(func)
    /// </summary>
    public class WebRequestRetrier<T>
    {
        private readonly Func<int, WebExceptionDetails, bool> _shouldRetryCheck;
        private readonly int _maxRetries; //how many times we want to retry
        private readonly IQwcLogger _logger;

        public static WebRequestRetrier<T> GetDelayedRetry(IQwcLogger logger, int httpCode, int sleep = 2000)
        {
            // One retry only, and only when the response status equals httpCode; sleep is in
            // milliseconds.
            return new WebRequestRetrier<T>(1, logger, (attempt, we) =>
            {
                if (we.StatusCode == httpCode)
                {
                    Thread.Sleep(sleep);
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// This method stops at some point, when noRetries are spent
        /// </summary>
        public static WebRequestRetrier<T> GetExponentialBackOff(IQwcLogger logger, int noRetries, int[] codesToRetryOn)
        {
            var codes = codesToRetryOn.ToList();
            var random = new Random();
            return new WebRequestRetrier<T>(noRetries, logger, (attempt, we) =>
            {
                logger.Warn("WebRequestRetrier_GetExponentialBackOff", we.WebException, $"Failed on attempt {attempt}");
                // A failure with no status code is not retried.
                if (we.StatusCode != null && codes.Contains(we.StatusCode.Value))
                {
                    // Attempt 1 waits 1000 ms plus 0 to 999 ms of jitter, attempt 2 waits 2000
                    // plus jitter, and attempt 3 waits 4000 plus jitter.
                    var waitFor = Math.Pow(2, attempt - 1) * 1000 + random.Next(0, 1000);
                    logger.Warn("WebRequestRetrier_GetExponentialBackOff", $"Will wait {waitFor} and try again.");
                    Thread.Sleep((int)waitFor);
                    return true;
                }
                return false;
            });
        }

        /// <summary>
        /// Counts every invocation across all Run calls on this instance and is never reset.
        /// </summary>
        public int Attempts { get; private set; }

        /// <summary>
        /// Collects the web exception from each failed attempt and keeps them across Run calls.
        /// </summary>
        public readonly IList<WebException> Exceptions = new List<WebException>();

        public WebRequestRetrier(int maxRetries, IQwcLogger logger, Func<int, WebExceptionDetails, bool> shouldRetryCheck)
        {
            if (maxRetries < 1) throw new ArgumentException($"{nameof(maxRetries)} should be > 0");
            _shouldRetryCheck = shouldRetryCheck;
            _maxRetries = maxRetries;
            _logger = logger;
        }

        public T Run(Func<T> makeRequestFunction)
        {
            // With maxRetries 3 the loop runs up to four times: the first call plus three retries.
            for (var totalTries = 0; totalTries < _maxRetries + 1; totalTries++)
            {
                var currentAttempt = totalTries + 1; //obvs means currentAttempt stats at 1
                try
                {
                    Attempts++;
                    return makeRequestFunction.Invoke();
                }
                catch (Exception e)
                {
                    _logger.Warn(this, e, "Failed on attempt " + currentAttempt);

                    var webEx = WebExceptionDetails.FindAndParseWebException(e);

                    // An exception with no web exception inside is rethrown at once, and the check
                    // is never asked.
                    if (webEx == null) throw;

                    Exceptions.Add(webEx.WebException);
                    // On the last attempt the check is skipped and the exception is rethrown
                    // unchanged.
                    if (currentAttempt < _maxRetries + 1)
                    {
                        if (_shouldRetryCheck(currentAttempt, webEx)) continue;
                    }
                    throw;
                }
            }
            throw Exceptions.Last();
        }
    }
}
