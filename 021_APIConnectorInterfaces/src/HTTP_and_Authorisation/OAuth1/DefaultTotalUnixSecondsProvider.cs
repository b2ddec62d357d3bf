/*
 * Reports the current UTC time as whole seconds since 1970-01-01 UTC, for OAuth1 timestamps.
 */
using System;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    public class DefaultTotalUnixSecondsProvider : ITotalUnixSecondsProvider
    {
        public int TotalUnixSeconds
        {
            get
            {
                var currentEpochUtc = DateTime.UtcNow;
                var unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                var timeSpan = (currentEpochUtc - unixEpoch);
                // The cast drops the fractional part, so 12.9 seconds becomes 12.
                return (int)timeSpan.TotalSeconds;
            }
        }
    }
}
