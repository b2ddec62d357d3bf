/*
 * Fires the registered trigger actions repeatedly on a System.Threading.Timer at a fixed interval.
 * Setting Interval replaces the running timer with a new one, and intervals over 49 days are
 * clamped with a warning. Each tick goes through TriggerBase.TriggerInternal, so the Enabled flag
 * is checked every time.
 */
using System;
using System.Threading;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;

namespace SelneTro.Common.Triggers
{
    public class IntervalTrigger : TriggerBase, IIntervalTrigger
    {
        private const int MAX_INTERVAL_DAYS = 49; // .NET Timer max supported number, don't exceed it!
        private readonly IQSLog _logger;
        private TimeSpan _interval;
        private Timer _timer;
        private bool _disposed;

        public TimeSpan Interval
        {
            get
            {
                return _interval;
            }
            set
            {
                _interval = value;
                // Restarts the timer even when the value is unchanged, so the next tick is a full
                // interval from now.
                StartInterval();
            }
        }

        /// <summary>
        /// With the default zero interval the timer fires once right away. A period of zero is
        /// non-periodic, so it does not fire again until Interval is set.
        /// </summary>
        public IntervalTrigger(CancellationToken cancellationToken, IQSLogManager logManager) : this(cancellationToken, default(TimeSpan), logManager)
        {
        }

        public IntervalTrigger(CancellationToken cancellationToken, TimeSpan interval, IQSLogManager logManager)
        {
            _interval = interval;
            _logger = logManager.GetLogger(Facility.App, GetType());

            // Cancelling the token stops the timer but does not dispose the trigger; setting
            // Interval afterwards starts a new timer. Registered after the timer exists, so an
            // already cancelled token stops it at once.
            StartInterval();

            cancellationToken.Register(StopInterval);
        }

        private void StopInterval()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void StartInterval()
        {
            StopInterval();

            // Clamping also rewrites _interval, so the getter then returns 49 days rather than the
            // requested value.
            if (Interval.TotalMilliseconds > TimeSpan.FromDays(MAX_INTERVAL_DAYS).TotalMilliseconds)
            {
                _logger.Warn(Format.AsInvariant($"[{nameof(IntervalTrigger)}] Trying to set Interval to {Interval.TotalMilliseconds} ms is over max value {TimeSpan.FromDays(MAX_INTERVAL_DAYS).TotalMilliseconds} ms, max value will be used!"));
                _interval = TimeSpan.FromDays(MAX_INTERVAL_DAYS);
            }

            _timer = new Timer(state => TriggerInternal());
            // Due time and period are both the interval, so the first tick comes one interval
            // after start.
            _timer.Change(Interval, Interval);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // _disposed is set only on the disposing path, so a second call returns at once.
            if (_disposed) return;
            if (disposing)
            {
                if (_timer != null)
                {
                    _timer.Dispose();
                    _timer = null;
                }
                _disposed = true;
            }
        }
    }
}
