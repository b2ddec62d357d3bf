using System;
using System.Reflection;
using System.Threading;
using Autofac;
using SelneTro.ExtendedFramework;
using SelneTro.Logging;

namespace SelneTro.Common.Timers
{
    /// <summary>
    /// Timer to use when a one-shot timer is needed.
    /// </summary>
    public class OneShotTimer : IOneShotTimer
    {
        private readonly ILifetimeScope _lifetimeScope;
        private readonly IQSLogManager _logManager;

        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Initializes a new instance of the <see cref="OneShotTimer" /> class.
        /// </summary>
        /// <param name="logManager">The log manager.</param>
        /// <param name="lifetimeScope">The lifetime scope.</param>
        /// <exception cref="ArgumentNullException"></exception>
        public OneShotTimer(IQSLogManager logManager, ILifetimeScope lifetimeScope)
        {
            if (logManager == null)
            {
                throw new ArgumentNullException(nameof(logManager));
            }

            if (lifetimeScope == null)
            {
                throw new ArgumentNullException(nameof(lifetimeScope));
            }

            _logManager = logManager;
            _lifetimeScope = lifetimeScope;
        }

        /// <summary>
        /// Timeout the specified action.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="dueTime">The due time.</param>
        public void Timeout(Action action, TimeSpan dueTime)
        {
            Timeout(action, dueTime, CancellationToken.None);
        }

        /// <summary>
        /// Timeouts the specified action.
        /// The action is taking place after the dueTime as elapsed.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="dueTime">The due time.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public void Timeout(Action action, TimeSpan dueTime, CancellationToken cancellationToken)
        {
            // An already cancelled token gets no timer: its post-cancellation action would run at
            // once and dispose the scope while the timer is still being resolved from it.
            if (cancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Each timeout gets its own child scope, so the resolved IWrappedTimer is disposed
            // with that scope and not kept alive by the parent.
            var timerScope = _lifetimeScope.BeginLifetimeScope();
            var factory = timerScope.Resolve<Func<WrappedTimerParameters, IWrappedTimer>>();
            // A period of -1 ms disables repetition, so the action runs at most once.
            factory(new WrappedTimerParameters(dueTime, TimeSpan.FromMilliseconds(-1), () =>
            {
                try
                {
                    // The scope, and with it the timer, is disposed before the action runs, so the
                    // action cannot be cancelled once it has started.
                    timerScope.Dispose();
                    action();
                }
                catch (Exception e)
                {
                    // Exceptions from the action or the disposal are logged here and not rethrown,
                    // which keeps them off the timer thread.
                    var logger = _logManager.GetLogger(Facility.App, _declaringType);
                    logger.Error("Error in timeout: ", e);
                    DebugUtil.Assert(true, "Exception in timer callback, not ok!");
                }
            }, cancellationToken, () =>
            {
                try
                {
                    timerScope.Dispose();
                }
                catch (Exception ex)
                {
                    var logger = _logManager.GetLogger(Facility.App, _declaringType);
                    logger.Error("Error when disposing timer: ", ex);
                    DebugUtil.Assert(true, "Exception when disposing timer, not ok!");
                }
            }));
        }
    }
}
