/*
 * Schedules an action to run once after dueTime, and an overload lets a CancellationToken cancel
 * it.
 */
namespace SelneTro.Common.Timers
{
    using System;
    using System.Threading;

    public interface IOneShotTimer
    {
        void Timeout(Action action, TimeSpan dueTime);

        void Timeout(Action action, TimeSpan dueTime, CancellationToken cancellationToken);
    }
}
