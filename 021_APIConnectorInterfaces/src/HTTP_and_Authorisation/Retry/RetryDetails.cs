/*
 * Immutable retry decision holding a flag and a wait time. Waits are clamped at zero, so
 * RetryAfter(-300) gives a 0ms wait. NoRetry is a single shared instance with a zero wait.
 */
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    public class RetryDetails
    {
        public static RetryDetails NoRetry { get; } = new RetryDetails(false, 0);

        public static RetryDetails RetryAfter(int waitInMs)
        {
            return new RetryDetails(true, waitInMs);
        }

        public static RetryDetails RetryAfter(TimeSpan timeSpan)
        {
            // The int cast truncates fractional milliseconds; for example, 1.9ms becomes 1.
            return new RetryDetails(true, (int)timeSpan.TotalMilliseconds);
        }

        private readonly bool _shouldRetry;

        public bool ShouldRetry => _shouldRetry;

        private readonly int _waitInMs;

        public int WaitInMs => _waitInMs;

        private RetryDetails(bool shouldRetry, int waitInMs)
        {
            _shouldRetry = shouldRetry;
            _waitInMs = Math.Max(0, waitInMs);
        }

        public override string ToString()
        {
            if (!ShouldRetry)
                return "No retry";

            return $"Retry after {WaitInMs}ms";
        }
    }
}
