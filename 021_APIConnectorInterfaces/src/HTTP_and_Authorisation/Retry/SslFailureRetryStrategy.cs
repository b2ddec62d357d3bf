using System;
using System.Net;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
	
	/// <summary>
	/// Retries a request once, after 500ms, when it failed with a secure channel failure
    /// </summary>
    public class SslFailureRetryStrategy : IRetryWebRequestStrategy
	{
		private int _retryAttempt;

		public SslFailureRetryStrategy() { }

		public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
		{
			// The counter goes up on every call, so even a non-SSL failure uses up the single
			// retry.
			_retryAttempt++;
            if (_retryAttempt > 1)
                return RetryDetails.NoRetry;

			if (wed.WebException.Status == WebExceptionStatus.SecureChannelFailure)
				return RetryDetails.RetryAfter(500);
			else
				return RetryDetails.NoRetry;
		}
	}
}
