using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.ExtendedFramework.Tasks
{
    public static class TaskBuilder
    {
        public static Task<T> FinishedTask<T>(T result)
        {
            // Builds an already-completed task; continuations on it run at once.
            var taskCompletionSource = new TaskCompletionSource<T>();
            taskCompletionSource.SetResult(result);
            return taskCompletionSource.Task;
        }

        public static Task FinishedTask()
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            taskCompletionSource.SetResult(null);
            return taskCompletionSource.Task;
        }

        public static Task<T> FailedTask<T>(Exception exception)
        {
            var taskCompletionSource = new TaskCompletionSource<T>();
            taskCompletionSource.SetException(exception);
            return taskCompletionSource.Task;
        }

        public static Task FailedTask(Exception exception)
        {
            var taskCompletionSource = new TaskCompletionSource<object>();
            taskCompletionSource.SetException(exception);
            return taskCompletionSource.Task;
        }
    }

    public static class Utilities
    {
        /// <summary>
        /// Runs given action after task is done.
        /// The idea is similar to Task.Delay, but support for cancellation and no exception are provided.
        /// </summary>
        /// <param name="delay">Delay</param>
        /// <param name="action">Action to execute after delay is finished</param>
        /// <returns>Task</returns>
        public static Task RunDelayed(TimeSpan delay, Action action)
        {
            // With CancellationToken.None the task can only end with success or with the action's
            // exception.
            return RunDelayed(delay, action, CancellationToken.None);
        }

        /// <summary>
        /// Runs given action after task is done.
        /// The idea is similar to Task.Delay, but support for cancellation and no exception are provided.
        /// </summary>
        /// <param name="delay">Delay</param>
        /// <param name="action">Action to execute after delay is finished</param>
        /// <param name="cancellationToken">Cancellation token to cancel the action</param>
        /// <returns>Task</returns>
        public static Task RunDelayed(TimeSpan delay, Action action, CancellationToken cancellationToken)
        {
            // Wraps the action as a function with a dummy result so one implementation serves both
            // forms.
            return RunDelayed(delay, () =>
            {
                action();
                return true;
            }, cancellationToken);
        }

        /// <summary>
        /// Runs given function after task is done.
        /// The idea is similar to Task.Delay, but support for cancellation and no exception are provided.
        /// </summary>
        /// <param name="delay">Delay</param>
        /// <param name="func">Function to execute after delay is finished</param>
        /// <returns>Task</returns>
        public static Task<T> RunDelayed<T>(TimeSpan delay, Func<T> func)
        {
            return RunDelayed(delay, func, CancellationToken.None);
        }

        /// <summary>
        /// Runs given function after task is done.
        /// The idea is similar to Task.Delay, but support for cancellation and no exception are provided.
        /// </summary>
        /// <param name="delay">Delay</param>
        /// <param name="func">Function to execute after delay is finished</param>
        /// <param name="cancellationToken">Cancellation token to cancel the delay</param>
        /// <returns>Task</returns>
        public static Task<T> RunDelayed<T>(TimeSpan delay, Func<T> func, CancellationToken cancellationToken)
        {
            if (func == null)
            {
                throw new ArgumentNullException("func");
            }

            // Rejects only negative spans, so Timeout.InfiniteTimeSpan (-1 ms) is rejected too and
            // a delay can never be infinite.
            if (delay.TotalMilliseconds < 0)
            {
                throw new ArgumentOutOfRangeException("delay");
            }

            var tcs = new TaskCompletionSource<T>();
            
            // Cancel token first if already registered.
            cancellationToken.Register(() => tcs.TrySetCanceled());

            // func runs only after the delay completes; an exception thrown by it becomes the
            // task's fault through Catch, and TrySet calls let the first outcome win.
            GetDelayTask(delay, cancellationToken)
                .Then(() => tcs.TrySetResult(func()))
                .HandleCanceled(() => tcs.TrySetCanceled())
                .Catch<Exception>(exception => tcs.TrySetException(exception));

            return tcs.Task;
        }

        public static Task GetDelayTask(TimeSpan delay, CancellationToken cancellationToken)
        {
            var tcs = new TaskCompletionSource<object>();

            // Cancel token first if already registered.
            cancellationToken.Register(() => tcs.TrySetCanceled());

            // Blocks a thread-pool thread for the whole delay instead of using a timer.
            Action delayAction = () =>
            {
                // The registration is disposed before the event, so a later cancel does not call
                // Set on a disposed event.
                using (var mre = new ManualResetEvent(false))
                using (cancellationToken.Register(() => { mre.Set(); }))
                {
                    try
                    {
                        // Return true if cancelled by CancellationToken. False if elapsed.
                        if (mre.WaitOne(delay))
                        {
                            tcs.TrySetCanceled();
                        }
                        else
                        {
                            tcs.TrySetResult(null);
                        }
                    }
                    catch (Exception ex)
                    {
                        tcs.TrySetException(ex);
                    }
                }
            };
            // Delegate BeginInvoke runs the wait on a thread-pool thread; this works only on .NET
            // Framework, and EndInvoke releases the async call.
            delayAction.BeginInvoke((ar) => { delayAction.EndInvoke(ar); }, null);
            return tcs.Task;
        }

        public static Task LoopAsync(Func<Task> taskFunc, CancellationToken cancellationToken)
        {
            // Repeats taskFunc until an iteration faults or the token is canceled, which ends the
            // loop as canceled.
            if (cancellationToken.IsCancellationRequested)
            {
                return Task.FromCanceled(cancellationToken);
            }
            return taskFunc().ContinueWith(iterationTask =>
            {
                if (iterationTask.IsFaulted && iterationTask.Exception != null)
                {
                    // Rethrowing an AggregateException makes the continuation fault, which Unwrap
                    // passes on, ending the loop.
                    throw iterationTask.Exception;
                }
                // Each iteration chains a new task, so the loop does not grow the call stack.
                return LoopAsync(taskFunc, cancellationToken);
            }).Unwrap();
        }

        /// <summary>
        /// Iterates given items and executes function.
        /// The iteration is sequential, next item is executed after the previous task is done.
        /// The iteration is stopped when exception is encountered.
        /// The results are returned as IEnumerable<TResult> once all tasks are finished.
        /// </summary>
        /// <typeparam name="TInput">Type of the items in given collection</typeparam>
        /// <typeparam name="TResult">Type of the result of the function</typeparam>
        /// <param name="items">Items to iterate</param>
        /// <param name="func">Function to be executed</param>
        /// <returns>Task containing IEnumerable of results</returns>
        public static Task<IEnumerable<TResult>> ForEach<TInput, TResult>(IEnumerable<TInput> items, Func<TInput, Task<TResult>> func)
        {
            var tcs = new TaskCompletionSource<IEnumerable<TResult>>();
            var result = new List<TResult>();
            Task task = TaskBuilder.FinishedTask();
            // The chain is built eagerly from all items up front; work still runs one item at a
            // time, each after the previous task finishes.
            foreach (TInput item in items)
            {
                TInput localItem = item;
                // Copying to a local lets each closure capture its own item.
                task = task.Then(() => func(localItem))
                    .Then(x => result.Add(x));
            }
            // With no items the result is an empty list at once; after a fault later items never
            // run, and the fault ends the returned task.
            task.ContinueWith(t => t.IsFaulted ? tcs.TrySetException(t.Exception.InnerExceptions)
                : t.IsCanceled ? tcs.TrySetCanceled() : tcs.TrySetResult(result));
            return tcs.Task;
        }

        /// <summary>
        /// Runs action in new thread with safety measures for disposable object.
        /// Makes sure the object is disposed no matter what happens while running given action.
        /// The disposable object is acquired from func passed as first argument.
        /// </summary>
        /// <typeparam name="T">Type of the disposable object</typeparam>
        /// <param name="disposableAcquisition">Acquisition of disposable interface</param>
        /// <param name="action">Action to run with given disposable</param>
        /// <returns>Task</returns>
        public static Task Using<T>(Func<T> disposableAcquisition, Action<T> action) where T : IDisposable
        {
            // Acquisition runs on the calling thread; if it throws, no task is created and the
            // exception reaches the caller directly.
            T disposable = disposableAcquisition();

            //Run action in Task and ensure the disposable object gets disposed after execution.
            var task = Task.Factory.StartNew(() => action(disposable));

            // Once we are done, dispose the original object.
            return task.ContinueWith(t =>
            {
                // Disposes whether the action completed, faulted or was canceled.
                using (disposable)
                {
                    // Pass
                }
                // Returns the finished task itself; Unwrap passes on its outcome, so the action's
                // exception reaches the caller.
                return t;
            }).Unwrap();
        }

        /// <summary>
        /// Runs task returned by function with safety measures for disposable object.
        /// Makes sure the object is disposed once the task is finished.
        /// The disposable object is acquired from func passed as first argument.
        /// </summary>
        /// <typeparam name="T">Type of the disposable object</typeparam>
        /// <param name="disposableAcquisition">Acquisition of disposable interface</param>
        /// <param name="taskFunc">Function to acquire task to await with given disposable args</param>
        /// <returns>Task</returns>
        public static Task Using<T>(Func<T> disposableAcquisition, Func<T, Task> taskFunc) where T : IDisposable
        {
            T disposable = disposableAcquisition();
            // If taskFunc throws synchronously, the disposable is never disposed.
            return taskFunc(disposable).ContinueWith(task =>
            {
                using (disposable)
                {
                    // Pass
                }
                return task;
            }).Unwrap();
        }

        /// <summary>
        /// Runs task returned by function with safety measures for disposable object.
        /// Makes sure the object is disposed once the task is finished.
        /// The disposable object is acquired from func passed as first argument.
        /// </summary>
        /// <typeparam name="T">Type of the disposable object</typeparam>
        /// <typeparam name="TResult">Return type of the Task returned</typeparam>
        /// <param name="disposableAcquisition">Acquisition of disposable interface</param>
        /// <param name="taskFunc">Function to acquire task to await with given disposable args</param>
        /// <returns>Task</returns>
        public static Task<TResult> Using<T, TResult>(Func<T> disposableAcquisition, Func<T, Task<TResult>> taskFunc) where T : IDisposable
        {
            T disposable = disposableAcquisition();
            return taskFunc(disposable).ContinueWith(task =>
            {
                using (disposable)
                {
                    // Pass
                }
                // Result rethrows a fault as AggregateException, so the returned task faults with
                // a wrapped exception after disposal.
                return task.Result;
            });
        }
    }
}
