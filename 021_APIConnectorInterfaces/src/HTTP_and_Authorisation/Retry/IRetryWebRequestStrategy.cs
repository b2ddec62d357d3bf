using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    /// <summary>
    /// Strategy asked after a failed web request whether to try again.
    /// </summary>
    public interface IRetryWebRequestStrategy
    {

        /// <summary>
        /// Decides whether to retry.
        /// </summary>
        /// <param name="timeSinceStartOfRequest"></param>
        /// <param name="wed"></param>
        /// <returns>True if should retry.  Also returns a time to wait before retrying (this gets added to other delays).</returns>
        RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed);

    }
}
