namespace APIConnectorInterfaces.HTTP_and_Authorisation.Facebook
{
    using System;
    using Retry;

    /// <summary>
    /// If we get certain kinds of rate limit Facebook errors, work out how long to wait
    /// before trying again.
    /// </summary>
    public class FacebookRetryStrategy : IRetryWebRequestStrategy
    {
        /// <summary>
        /// Counts calls on this instance, so only its first failure can ever be retried. Use a
        /// fresh instance per request.
        /// </summary>
        private int _attempt;

        public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
        {
            _attempt++;
            if (_attempt > 1)
            {
                return RetryDetails.NoRetry;
            }

            var fbParsedException = FacebookError.FromException(wed);
            if (fbParsedException == null)
            {
                return RetryDetails.NoRetry;
            }

            switch (fbParsedException.ShouldRetry)
            {
                case FacebookError.eRetry.WaitShortTime:
                    // Only short waits retry. WaitLongTime falls through to no retry.
                    return RetryDetails.RetryAfter(1000);

                default:
                    return RetryDetails.NoRetry;
            }
        }
    }
}
