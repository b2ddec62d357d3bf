/*
 * Throttler that never delays: DEFAULT is a shared instance, and both methods return at once
 * without effect.
 */
using APIConnectorInterfaces;

namespace APIConnectorInterfaces.SynchronisationAndThrottling.Throttling
{
    public sealed class NoThrottler : ICallThrottler
    {
        public static readonly NoThrottler DEFAULT = new NoThrottler();

        public void SetMinimumMilliSecondsBetweenRequests(int ms)
        {
        }

        public void Wait()
        {
        }
    }
}
