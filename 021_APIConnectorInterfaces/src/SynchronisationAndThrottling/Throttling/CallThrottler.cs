/*
 * Spaces calls by a minimum gap using a stored "last request" time, which can be shared through
 * the serialisation service and key. Wait reads that time, sleeps until the gap has passed, then
 * saves a new time slightly in the future, all inside one RunSerialised call on the mutex. Callers
 * that share the same mutex, storer and key are spaced against each other.
 * SetMinimumMilliSecondsBetweenRequests goes through the same mutex.
 */
using System;
using System.Diagnostics;
using System.Threading;
using APIConnectorInterfaces;
using APIConnectorInterfaces.SynchronisationAndThrottling.Throttling;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.SynchronisationAndThrottling.Throttling
{
    public sealed class CallThrottler : ICallThrottler
    {
        private readonly string _key;
        private readonly ISerialisationService _storer;
        private readonly IQwcLogger _logger;
        private readonly Mutex _mutex;
        private int _minMsBetweenRequests;

        public CallThrottler(IQwcLogger logger, Mutex m, int minimumMilliSecondsBetweenRequests, ISerialisationService storer, string key)
        {
            _mutex = m;
            // _mutex must already be assigned here, because the setter runs through it.
            SetMinimumMilliSecondsBetweenRequests(minimumMilliSecondsBetweenRequests);
            _storer = storer;
            _key = key;
            _logger = logger;
        }

        public CallThrottler(IQwcLogger logger, int minimumMilliSecondsBetweenRequests) : this(logger, new Mutex(), minimumMilliSecondsBetweenRequests,
            new InMemorySerialisationService(""), "LastRequest")
        {
            // Each instance gets its own in memory serialisation service, so different instances won't be aware of each other.
        }

        public void SetMinimumMilliSecondsBetweenRequests(int ms)
        {
            Helpers.Util.RunSerialised(_mutex, () =>
            {
                _minMsBetweenRequests = ms;
            });
        }

        public void Wait()
        {
            Helpers.Util.RunSerialised(_mutex, () =>
            {
                // A zero or negative gap turns throttling off: no read, no sleep and no save.
                if (_minMsBetweenRequests <= 0)
                {
                    return;
                }

                TimeSpan wait;
                try
                {
                    // With nothing stored yet the time is DateTime.MinValue, so the computed wait
                    // is negative and the first call does not sleep.
                    DateTime lastReq = _storer.GetObject<DateTime>(_key).SetIfNotFound(DateTime.MinValue).Value;
                    DateTime nextYieldedReqAllowed = lastReq.Add(TimeSpan.FromMilliseconds(_minMsBetweenRequests));
                    // Example: with a 500 ms gap, a stored time of 12:00:00.000 and a current time
                    // of 12:00:00.200, the wait is 300 ms. Times are local, matching the
                    // DateTime.Now value saved below.
                    wait = nextYieldedReqAllowed - DateTime.Now;
                }
                catch (Exception ex)
                {
                    _logger.Warn(this, ex, "CallThrottler could not get last request time!");
                    // If the stored time cannot be read, the call sleeps one second instead of
                    // skipping the wait.
                    wait = TimeSpan.FromMilliseconds(1000);
                }

                if (wait.TotalMilliseconds > 0)
                {
                    // The sleep happens inside the serialised action, before the new time is
                    // saved.
                    Thread.Sleep(wait);
                    _logger.Trace(this, string.Format("{0}: Slept for {1}ms.", nameof(CallThrottler), (int)wait.TotalMilliseconds));
                }
                else
                {
                    _logger.Trace(this, "CallThrottler: Did not sleep.");
                }

                // Immediately find out what time we think our process will next slot a req.
                const int WAIT = 75; // Allowance for processing etc.
                // Stamped after the sleep: in the example above, waking at 12:00:00.500 saves
                // 12:00:00.575.
                DateTime nextReq = DateTime.Now.AddMilliseconds(WAIT);
                _logger.Trace(this, "CallThrottler: Saving " + nextReq.EXT_ToStringInvariant(CONSTS.FormatStrings.TIME_FORMAT_STRING_WITH_MS) + " as last request.");
                try
                {
                    _storer.SaveObject(_key, nextReq);
                }
                catch (Exception ex)
                {
                    // A failed save is only logged, so the next call sees the older time and may
                    // wait less.
                    _logger.Warn(this, ex, "CallThrottler could not save this request time!");
                }
            });
        }
    }
}
