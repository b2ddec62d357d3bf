/*
 * Allows at most one retry per instance, timed to land about the configured wait after the request
 * started. A null or non-positive wait disables retrying entirely.
 */
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    public class SingleWaitRetryStrategy : IRetryWebRequestStrategy
    {
        private readonly int? _waitInMs;
        private bool _hasRetried = false;

        public SingleWaitRetryStrategy(int? waitInMs)
        {
            _waitInMs = waitInMs;
        }

        public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
        {
            // guard against missing value
            if (_waitInMs == null || _waitInMs.Value <= 0)
                return RetryDetails.NoRetry;

            // only retry once
            if (_hasRetried)
                return RetryDetails.NoRetry;

            // For example, a wait of 3000ms with 1200ms already elapsed gives 1800ms. If the
            // target time has passed, the value goes negative and RetryDetails clamps it to 0.
            var waitFromNow = _waitInMs.Value - (int)timeSinceStartOfRequest.TotalMilliseconds;

            _hasRetried = true;

            return RetryDetails.RetryAfter(waitFromNow);
        }
    }
}
