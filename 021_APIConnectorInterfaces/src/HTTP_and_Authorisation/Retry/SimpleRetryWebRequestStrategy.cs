using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    /// <summary>
    /// Retries without limit as long as the callback keeps asking for a retry. The elapsed time is
    /// ignored.
    /// </summary>
    public class SimpleRetryWebRequestStrategy : IRetryWebRequestStrategy
    {
        private readonly Func<WebExceptionDetails, RetryDetails> _strategy;

        public SimpleRetryWebRequestStrategy(Func<WebExceptionDetails, RetryDetails> strategy)
        {
            _strategy = strategy;
        }

        public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
        {
            // cannot adjust wait as this method doesn't provide time since the first request
            return _strategy.Invoke(wed);
        }
    }
}
