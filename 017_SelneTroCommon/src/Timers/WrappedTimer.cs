using System;
using System.Threading;
using SelneTro.ExtendedFramework;

namespace SelneTro.Common.Timers
{
    /// <summary>
    /// An abstraction in front of <see cref="Timer"/>, to be able to use together with <see cref="OneShotTimer"/>.
    /// </summary>
    public sealed class WrappedTimer : IWrappedTimer
    {
        private readonly Action _action;
        private readonly Action _postCancellationAction;

        /// <summary>
        /// The cancellation token registration.
        /// </summary>
        private CancellationTokenRegistration _cancellationTokenRegistration;

        /// <summary>
        /// The timer to use
        /// </summary>
        private Timer _timer;

        private readonly object _disposeLock = new object();

        /// <summary>
        /// -1 ms equals Timeout.Infinite; used as both the due time and the period, it halts the
        /// timer without disposing it.
        /// </summary>
        private static readonly TimeSpan _notPeriodic = TimeSpan.FromMilliseconds(-1);
        private static readonly TimeSpan _infiniteDelay = TimeSpan.FromMilliseconds(-1);

        /// <summary>
        /// Initializes a new instance of the <see cref="WrappedTimer" /> class.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        public WrappedTimer(WrappedTimerParameters parameters)
        {
            _action = parameters.Action;
            _postCancellationAction = parameters.PostCancellationAction;
            // Registered after the timer exists. If the token is already cancelled, Cancel runs
            // at once, stops the timer and runs the post-cancellation action.
            _timer = new Timer(TimeOutCallback, null, parameters.Delay, parameters.Period);
            _cancellationTokenRegistration = parameters.CancellationToken.Register(Cancel);
        }

        /// <summary>
        /// Change the timeout interval.
        /// </summary>
        /// <param name="dueTime">The due time.</param>
        /// <param name="period">The period.</param>
        /// <returns>bool value if change succeeded or not</returns>
        public bool Change(TimeSpan dueTime, TimeSpan period)
        {
            // The lock keeps Change and Dispose from running at the same time. Change after
            // Dispose hits a null _timer.
            lock (_disposeLock)
            {
                return _timer.Change(dueTime, period);
            }
        }

        /// <summary>
        /// Cancellation action.
        /// </summary>
        private void Cancel()
        {
            try
            {
                Stop();
                _postCancellationAction();
            }
            catch (Exception e)
            {
                DebugUtil.Assert(false, "Exception in WrappedTimer.Cancel; investigate", e.Message);
            }
        }

        /// <summary>
        /// Time out callback. Invokes the action when the time has been elapsed.
        /// </summary>
        /// <param name="state">The state.</param>
        private void TimeOutCallback(object state)
        {
            try
            {
                _action();
            }
            catch (Exception e)
            {
                DebugUtil.Assert(false, "Exception in WrappedTimer.TimeOutCallback; investigate", e.Message);
            }
        }

        /// <summary>
        /// Stop this instance of the timer.
        /// </summary>
        private void Stop()
        {
            Change(_infiniteDelay, _notPeriodic);
        }

        /// <summary>
        /// Releases all resources used by this <see cref="WrappedTimer" /> class.
        /// </summary>
        public void Dispose()
        {
            // Disposing the registration first keeps a late cancellation from calling Cancel
            // during or after teardown. It waits for a running Cancel, which takes the lock, so it
            // is done outside the lock. Calling Dispose a second time dereferences the null
            // _timer.
            _cancellationTokenRegistration.Dispose();
            lock (_disposeLock)
            {
                _timer.Dispose();
                _timer = null;
            }
        }
    }
}
