/*
 * Runs a function on a thread-pool thread and completes the given TaskCompletionSource with its
 * result or its exception, so callers can await synchronous work through tcs.Task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Burn.Common.Helpers
{
    public static class TaskHelper
    {
        public static void RunTaskInThread<T>(TaskCompletionSource<T> tcs, Func<T> action)
        {
            ThreadPool.QueueUserWorkItem(
                delegate
                {
                    try
                    {
                        T result = action.Invoke();
                        // TrySet does not throw if the source has already been completed
                        // elsewhere.
                        tcs.TrySetResult(result);
                    }
                    catch (Exception exc)
                    {
                        tcs.TrySetException(exc);
                    }
                });
        }
    }
}
