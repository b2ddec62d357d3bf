/*
 * Throttles actions so that a call runs only once at least a set number of milliseconds has passed
 * since construction, the last run or Reset; earlier calls are dropped, not queued. The generic
 * subclasses capture their arguments in a closure and route through the base Invoke, which checks
 * each instance's own Stopwatch.
 */
using System;
using System.Diagnostics;

namespace SelneTro.ExtendedFramework
{
    public abstract class IntervalActionBase
    {
        private readonly Stopwatch _timer;
        private readonly long _msMinimumInterval;

        protected IntervalActionBase(long msMinimumInterval)
        {
            _timer = Stopwatch.StartNew();
            _msMinimumInterval = msMinimumInterval;
        }

        protected void Invoke(Action action)
        {
            // The timer starts at construction, so even the first call waits out the interval;
            // with 500, a call at 300 ms is skipped and one at 600 ms runs.
            if (_timer.ElapsedMilliseconds < _msMinimumInterval)
                return;

            // The restart comes before the action, so the interval counts from the start of the
            // run, and an exception from the action still leaves the timer reset.
            Reset();
            action.Invoke();
            return;
        }

        public void Reset()
        {
            _timer.Restart();
        }
    }

    public class IntervalAction : IntervalActionBase
    {
        private readonly Action _action;

        public IntervalAction(long msMinimumInterval, Action action)
            : base(msMinimumInterval)
        {
            _action = action;
        }

        public void Invoke()
        {
            Invoke(_action);
        }
    }

    public class IntervalAction<T> : IntervalActionBase
    {
        private readonly Action<T> _action;

        public IntervalAction(long msMinimumInterval, Action<T> action)
            : base(msMinimumInterval)
        {
            _action = action;
        }

        public void Invoke(T arg)
        {
            Invoke(() => _action(arg));
        }
    }

    public class IntervalAction<T1, T2> : IntervalActionBase
    {
        private readonly Action<T1, T2> _action;

        public IntervalAction(long msMinimumInterval, Action<T1, T2> action)
            : base(msMinimumInterval)
        {
            _action = action;
        }

        public void Invoke(T1 arg1, T2 arg2)
        {
            Invoke(() => _action(arg1, arg2));
        }
    }
}
