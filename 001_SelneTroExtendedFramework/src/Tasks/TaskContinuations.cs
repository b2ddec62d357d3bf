using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace SelneTro.ExtendedFramework.Tasks
{
    /// <summary>
    /// Continuations for tasks: Then runs only after success, and a fault or cancellation passes
    /// on to the returned task untouched; HandleCanceled and Catch end such a chain.
    /// </summary>
    public static class TaskExtensions
    {
        public static Task Then(this Task task, Action next)
        {
            return task.Then(() =>
            {
                next();
                return true;
            });
        }

        public static Task<TResult> Then<TResult>(this Task task, Func<TResult> next)
        {
            return Continue<TResult>(task, tcs => tcs.TrySetResult(next()));
        }

        public static Task<TResult> Then<TResult>(this Task task, Func<Task<TResult>> next)
        {
            return Continue<Task<TResult>>(task, tcs => tcs.TrySetResult(next())).Unwrap();
        }

        public static Task Then<T>(this Task<T> task, Action<T> next)
        {
            return task.Then(() => next(task.Result));
        }

        public static Task<TResult> Then<T, TResult>(this Task<T> task, Func<T, TResult> next)
        {
            return task.Then(() => next(task.Result));
        }

        public static Task<TResult> Then<T, TResult>(this Task<T> task, Func<T, Task<TResult>> next)
        {
            return task.Then(() => next(task.Result));
        }

        /// <summary>
        /// Runs the action when the task was canceled; the returned task then ends successfully.
        /// A fault passes on.
        /// </summary>
        public static Task HandleCanceled(this Task task, Action action)
        {
            return task.ContinueWith(t =>
            {
                if (t.IsCanceled)
                {
                    action();
                }
                else
                {
                    t.GetAwaiter().GetResult();
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Hands a fault of type TException (a single inner exception is unwrapped) to the handler;
        /// the returned task then ends successfully. Other faults and cancellation pass on.
        /// </summary>
        public static Task Catch<TException>(this Task task, Action<TException> handler) where TException : Exception
        {
            return task.ContinueWith(t =>
            {
                var exception = t.IsFaulted ? Inner(t.Exception) as TException : null;
                if (exception != null)
                {
                    handler(exception);
                }
                else
                {
                    t.GetAwaiter().GetResult();
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>
        /// Runs func for each item in turn; see Utilities.ForEach.
        /// </summary>
        public static Task<IEnumerable<TResult>> ForEach<TInput, TResult>(this IEnumerable<TInput> items, Func<TInput, Task<TResult>> func)
        {
            return Utilities.ForEach(items, func);
        }

        private static Task<TResult> Continue<TResult>(Task task, Action<TaskCompletionSource<TResult>> onSuccess)
        {
            var tcs = new TaskCompletionSource<TResult>();
            task.ContinueWith(t =>
            {
                if (t.IsFaulted)
                {
                    tcs.TrySetException(t.Exception.InnerExceptions);
                }
                else if (t.IsCanceled)
                {
                    tcs.TrySetCanceled();
                }
                else
                {
                    try
                    {
                        onSuccess(tcs);
                    }
                    catch (Exception ex)
                    {
                        tcs.TrySetException(ex);
                    }
                }
            }, TaskContinuationOptions.ExecuteSynchronously);
            return tcs.Task;
        }

        private static Exception Inner(AggregateException exception)
        {
            return exception.InnerExceptions.Count == 1 ? exception.InnerExceptions[0] : exception;
        }
    }
}
