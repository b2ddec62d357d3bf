/*
 * Turns callback-style asynchronous operations into blocking calls. The operation receives a
 * success callback and an error callback. ExecuteAndWait waits on a BlockingCollection until one
 * of them adds an item or the timeout passes, then returns the result or rethrows the reported
 * exception. The overloads with extra parameters only capture those arguments in a lambda and
 * defer to the two core overloads.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;

namespace SelneTro.Communication
{
    public class SyncHandler
    {
        private readonly int _timeoutMillis;

        public SyncHandler(int timeoutMillis)
        {
            _timeoutMillis = timeoutMillis;
        }

        public void ExecuteAndWait<T1>(Action<T1, Action, Action<Exception>> toExecute, T1 p1)
        {
            this.ExecuteAndWait((a, b) => toExecute(p1, a, b));
        }

        public void ExecuteAndWait<T1, T2, T3>(Action<T1, T2, T3, Action, Action<Exception>> toExecute, T1 p1, T2 p2, T3 p3)
        {
            this.ExecuteAndWait((a, b) => toExecute(p1, p2, p3, a, b));
        }

        public void ExecuteAndWait(Action<Action, Action<Exception>> toExecute)
        {
            // Success adds null and failure adds the exception, so the single item taken tells
            // which callback ran.
            var stopper = new BlockingCollection<Exception>();

            // The operation may call back on this thread or another; an exception thrown directly
            // by toExecute propagates before any waiting.
            toExecute(() => stopper.Add(null), stopper.Add);

            Exception toThrow;
            // A timeout of -1 waits without limit; a callback arriving after a timeout adds to a
            // collection nobody reads.
            if (!stopper.TryTake(out toThrow, this._timeoutMillis))
            {
                throw new TimeoutException("Awaited action did not complete in a timely manner");
            }
            Debug.WriteLineIf(Debugger.IsAttached, toThrow);
            if (toThrow != null)
            {
                throw toThrow;
            }
        }

        public TResult ExecuteAndWait<TResult, T1, T2, T3>(Action<T1, T2, T3, Action<TResult>, Action<Exception>> toExecute, T1 p1, T2 p2, T3 p3)
        {
            return ExecuteAndWait<TResult>((a, b) => toExecute(p1, p2, p3, a, b));
        }

        public TResult ExecuteAndWait<TResult, T1, T2>(Action<T1, T2, Action<TResult>, Action<Exception>> toExecute, T1 p1, T2 p2)
        {
            return ExecuteAndWait<TResult>((a, b) => toExecute(p1, p2, a, b));
        }

        public TResult ExecuteAndWait<TResult, T1>(Action<T1, Action<TResult>, Action<Exception>> toExecute, T1 p1)
        {
            return ExecuteAndWait<TResult>((a, b) => toExecute(p1, a, b));
        }

        public TResult ExecuteAndWait<TResult>(Action<Action<TResult>, Action<Exception>> toExecute)
        {
            Exception exception = null;
            var stopper = new BlockingCollection<TResult>();
            toExecute(stopper.Add, e =>
            {
                exception = e;
                // The exception is stored before the default value is added, so the waiting thread
                // sees it once TryTake returns.
                stopper.Add(default(TResult));
            });

            TResult toReturn;
            if (!stopper.TryTake(out toReturn, this._timeoutMillis))
            {
                throw new TimeoutException("Awaited action did not complete in a timely manner");
            }

            if (exception != null)
            {
                throw exception;
            }

            return toReturn;
        }
    }
}
