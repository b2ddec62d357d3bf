/*
 * Retries a failed request once, and only on a secure channel failure, after pausing half a
 * second.
 */
using System;
using System.Threading;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    public class SSLFailureRetryStrategy : IRetryWebRequestStrategy
    {
        private int _retryAttempt;

        public bool ShouldRetry(TimeSpan timeSinceStartOfRequest, Exception ex)
        {
            // The counter goes up before the check, so every call after the first on this instance
            // returns false.
            _retryAttempt++;
            if (_retryAttempt > 1) return false;
            var webEx = WebExceptionDetails.FindAndParseWebException(ex);
            if (webEx?.WebException.Status == System.Net.WebExceptionStatus.SecureChannelFailure)
            {
                Thread.Sleep(500);
                return true;
            }

            return false;
        }
    }
}
