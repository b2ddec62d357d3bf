/*
 * Caps a wait, given in seconds, at the maximum constant. A warning is logged whenever it exceeds
 * the separate "sensible" threshold, whether or not capping occurs.
 */
using System;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.Retry
{
    public static class RetryWaitLimiter
    {
        public static int Limit(int waitInSeconds, IQwcLogger logger)
        {
            if (waitInSeconds > CONSTS.SENSIBLE_RETRY_AFTER_SECONDS)
                logger.Warn(typeof(RetryWaitLimiter), $"Excessive retry wait value detected ({waitInSeconds}s)");

            return Math.Min(waitInSeconds, CONSTS.MAX_RETRY_AFTER_SECONDS);
        }
    }
}
