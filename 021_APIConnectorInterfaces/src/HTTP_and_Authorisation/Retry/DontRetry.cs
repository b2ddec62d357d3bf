/*
 * Strategy that refuses every retry. Get returns the one shared instance, and the private
 * constructor stops other instances from being created.
 */
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{

    public class DontRetry : IRetryWebRequestStrategy
    {
        public static IRetryWebRequestStrategy Get()
        {
            return DONT_RETRY;
        }

        private static readonly IRetryWebRequestStrategy DONT_RETRY = new DontRetry();

        private DontRetry()
        {
        }

        public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
        {
            return RetryDetails.NoRetry;
        }
    }
}
