/*
 * Retries on a fixed schedule of waits measured from the request start, one entry per retry, plus
 * random jitter. The caller's impl receives the computed wait and decides the actual RetryDetails.
 * Once the schedule is used up, every further call returns NoRetry. The counter lives in the
 * instance, so each request sequence needs a fresh one.
 */
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    public class WaitRetryStrategy : IRetryWebRequestStrategy
    {
        public static IRetryWebRequestStrategy GetGoogleExponentialStrategy(
            Func<WebExceptionDetails, int, RetryDetails> impl)
        {
            // Five retries, targeted at 1s, 2s, 4s, 8s and 16s after the request started.
            return new WaitRetryStrategy(new[] { 1000, 2000, 4000, 8000, 16000 }, impl);
        }

        /// <summary>
        /// This method is available for other connectors
        /// </summary>
        public static IRetryWebRequestStrategy GetExponentialBackoffStrategy(
            Func<WebExceptionDetails, int, RetryDetails> impl)
        {
            return GetGoogleExponentialStrategy(impl);
        }

        public static IRetryWebRequestStrategy GetExponentialStrategyForTest(int[] waits, Func<WebExceptionDetails, int, RetryDetails> impl)
        {
            return new WaitRetryStrategy(waits, impl);
        }

        private static readonly Random Random = new Random();
        private static readonly int RandomMillisecondsMax = 1000;

        private readonly int[] _retries;
        //index from 1
        private int _retryNumber = 0;

        private readonly Func<WebExceptionDetails, int, RetryDetails> _impl;

        private WaitRetryStrategy(int[] waits, Func<WebExceptionDetails, int, RetryDetails> impl)
        {
            _retries = waits;
            _impl = impl;
        }

        public RetryDetails ShouldRetry(TimeSpan timeSinceStartOfRequest, WebExceptionDetails wed)
        {
            _retryNumber++;

            if (_retryNumber <= _retries.Length)
            {
                // For example, a second retry with 2500ms elapsed gives 4000 - 2500 = 1500, plus 0
                // to 999ms of jitter from the shared generator.
                var waitFromNow = _retries[_retryNumber - 1] - (int)timeSinceStartOfRequest.TotalMilliseconds;
                waitFromNow += Random.Next(0, RandomMillisecondsMax);

                return _impl.Invoke(wed, waitFromNow);
            }

            return RetryDetails.NoRetry;
        }
    }
}
