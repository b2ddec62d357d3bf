using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Printing.Rendering.CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    /// <summary>
    /// This is the heart of the CefSharp rendering engine of Garvovex.Printing. 
    /// It provides a rendering worker pool, which will render requests that are appended into its rendering queue.
    /// 
    /// Rendering ActionItems provide a Func which accepts a CefTab, renders the UI of the CefTab and returns the 
    /// Size of the rendered UI.
    /// 
    /// The CefRequestWorkerQueue runs tasks of type ActionItems in sequence and asynchronously. The CefSharp 
    /// library is not thread safe. Because of this only one thread per CefTab may access it. This is ensured by 
    /// spinning up one thread per CefTab and connecting a queue to that thread. The thread is the only consumer
    /// of the queue and in that way the CefTab are accessed single threaded. Note that no more cefTabs are 
    /// initialized than the maximum number of tabs given to the queue.
    /// 
    /// Usage: ProcessRequest is called with the render code to execute. A new worker is added on a need basis,
    /// up to the maximum number of tabs; the following requests are queued asynchronously.
    /// </summary>
    public class CefRequestWorkerQueue : IDisposable
    {
        internal readonly log4net.ILog Log;
        private readonly int _maximumTabs;
        private readonly ICefSharpLoggerFactory _logFactory;
        private readonly Action<CefTab> _initializeResources;
        private readonly Action<CefTab> _initializeRendering;
        private readonly int _tabStopTimeoutMsec;

        private bool _disposed = false;

        public long MaxRenderedPixelsPerTab { get; set; }

        /// <summary>
        /// The maximum request that will be handled by the CefRequestWorkerQueue.
        /// </summary>
        /// <param name="maximumTabs">The maximum number of concurrent request that will be rendered by all Tabs of the CefRequestWorkerQueue.</param>
        /// <param name="logFactory">Internal logger.</param>
        /// <param name="maxRenderedPixelsPerTab">The maximum number of pixels to render in a tab before recycling the tab.</param>
        /// <param name="initializeResources">Action for initializing stream and files and javascript callbacks.</param>
        /// <param name="initializeRendering">Action to initialize rendering code for a CefTab.</param>
        /// <param name="tabStopTimeoutMsec">Timeout for stop operation while stopping worker tasks.</param>
        public CefRequestWorkerQueue(int maximumTabs, ICefSharpLoggerFactory logFactory, long maxRenderedPixelsPerTab, Action<CefTab> initializeResources, Action<CefTab> initializeRendering, int tabStopTimeoutMsec = 10000)
        {
            Log = logFactory.GetLog(typeof(CefRequestWorkerQueue));
            _maximumTabs = maximumTabs;
            _logFactory = logFactory;
            _initializeResources = initializeResources;
            _initializeRendering = initializeRendering;
            _tabStopTimeoutMsec = tabStopTimeoutMsec;
            MaxRenderedPixelsPerTab = maxRenderedPixelsPerTab;
        }

        /// <summary>
        /// Runs renderCode on a pooled tab and blocks the caller until it finishes or the timeout
        /// expires. A negative timeoutMsec waits with no limit; zero cancels the token at once, so
        /// the request is normally cancelled before a worker picks it up.
        /// </summary>
        internal T ProcessRequest<T>(Func<IRenderBrowserRenderContext, CancellationToken, T> renderCode, bool resetDpiAndZoomOnEachRequest, Size maxRenderingSize, int timeoutMsec)
        {
            using (var cancel = new CancellationTokenSource())
            {
                var cancelToken = cancel.Token;
                if (timeoutMsec >= 0)
                {
                    cancel.CancelAfter(timeoutMsec);
                }

                // The closure below writes result on the worker thread; the caller reads it only
                // after the task has completed, so the value is set by then.
                T result = default(T);

                // The returned OutputSize is what the worker adds to the tab's pixel count, so a
                // render that reports a large size brings the tab closer to being recycled.
                Func<CefTab, Size> render = (CefTab tab) =>
                {
                    using (var tabRenderCtx = new CefTabRenderContext(tab, resetDpiAndZoomOnEachRequest, maxRenderingSize, _logFactory))
                    {
                        result = renderCode(tabRenderCtx, cancelToken);
                        return ((IRenderBrowserRenderContext)tabRenderCtx).OutputSize;
                    }
                };

                // A worker is added before the request is queued, so a free tab may already exist
                // when the item arrives; the call does nothing once the pool is full or enough
                // free workers exist.
                TryAddRequestWorker(force: false);

                var source = new TaskCompletionSource<object>();
                var request = new WorkItem(source, render, cancelToken);

                _renderRequests.Add(request);

                var task = source.Task;
                try
                {
                    // Waiting on the same token that the worker checks means a timeout ends the
                    // wait even when the item is still queued; the worker later sees the cancelled
                    // token and drops the item.
                    task.Wait(cancelToken);
                }
                catch (OperationCanceledException)
                {
                    // This exception is thrown when the cancel token is cancelled while waiting, i.e. the request
                    // timed out before the task completed.
                    int count = _requestWorkerContexts.Values.Count(p => p.IsAlive);

                    string message = $"The wait has timed out. Task status: {task.Status:G}." +
                                     $"The request was canceled while queueing, the current CefSharp worker number is {count}.";

                    Log.Error($"queue {_id}, {message}");
                    // ExecutionContext is only set once a worker has dequeued the item, so a
                    // request that timed out while still queued marks no worker.
                    if (request.ExecutionContext != null)
                    {
                        request.ExecutionContext.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Crashed);
                    }

                    throw;
                }

                // All other operations are inside a task which is awaited in task.Wait hence any exceptions in those operations
                // will be wrapped inside an AggregateException waiting once the task await the operation to complete. We evaluate
                // the InnerException (a.InnerException) so we can extract the correct type of exception
                catch (AggregateException a)
                {
                    int count = _requestWorkerContexts.Values.Count(p => p.IsAlive);
                    string message;

                    if (a.InnerException is OperationCanceledException)
                    {
                        // This exception will be thrown when the tab which are executing the task still receives the
                        // task but throws an exception when trying to process it. Example of when this happens:
                        // Chrome crashed during execution.
                        message = $"{a.InnerException.GetType().Name}: Task status: {task.Status:G}." +
                                  $"The task was canceled, the current CefSharp worker number is {count}.";
                    }
                    else
                    {
                        // This exception will be thrown when the tab which are executing the task does not receive the 
                        // task instead the task is split up between other free tabs. Example of when this happens is that
                        // the CefSharp processes crashed.
                        message = $"{a.InnerException.GetType().Name}: Task status: {task.Status:G}." +
                                  $"The CefSharp processes crashed, the current CefSharp worker number is {count}.";

                        if (request.ExecutionContext != null)
                        {
                            request.ExecutionContext.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Crashed);
                        }
                    }

                    Log.Error($"queue {_id}, {message}");
                    // Rethrowing the inner exception gives callers the real failure type instead
                    // of the AggregateException, at the cost of its original stack trace.
                    throw a.InnerException;
                }
                finally
                {
                    // The using block also disposes this source; disposing a
                    // CancellationTokenSource twice is allowed.
                    cancel.Dispose();
                }

                return result;
            }
        }

        /// <summary>
        /// Queues an action with no extra worker added, so it only runs once some existing worker
        /// is free; a null token means the item is never skipped as cancelled.
        /// </summary>
        public Task EnqueueTask(Func<CefTab, Size> action, CancellationToken? cancelToken)
        {
            var source = new TaskCompletionSource<object>();
            _renderRequests.Add(new WorkItem(source, action, cancelToken));
            return source.Task;
        }

        /// <summary>
        /// Tries to stop all the workers which pass through the workerFilteringPredicate. Then it returns the ones 
        /// that could not be stopped.
        /// </summary>
        /// <param name="workerFilteringPredicate">Given predicate to evaluate a worker context.</param>
        /// <param name="timeout">Timeout use when stopping worker contexts.</param>
        /// <returns>
        /// Returns the contexts where the worker has failed to stop, i.e. empty list if all workers were stop
        /// successfully.
        /// </returns>
        private List<CefRequestWorkerExecutionContext> TryStopWorkers(Func<CefRequestWorkerExecutionContext, bool> workerFilteringPredicate,
            TimeSpan timeout, CancellationToken cancToken)
        {
            // The lock is held for the whole blocking stop, so adding a worker waits until every
            // selected worker has stopped or its timeout has passed.
            lock (_workerQueueLock)
            {
                // Contexts are removed from the dictionary before they are stopped, so even a
                // worker that fails to stop is no longer counted toward the tab limit.
                var workersToStop = InternalRemoveWorkerContexts(workerFilteringPredicate);
                if (workersToStop.Count == 0) return new List<CefRequestWorkerExecutionContext>();

                var stopWorkerTasks = new List<Task<CefRequestWorkerExecutionContext>>();
                foreach (var context in workersToStop)
                {
                    var task = Task.Factory.StartNew(() =>
                    {
                        var stopWorkerResult = context.StopWorker(timeout);
                        if (stopWorkerResult)
                        {
                            Log.DebugFormat("queue {0}, stopped worker with worker context id: {1}", _id, context.Id);
                            context.Dispose();
                            return null;
                        }

                        // This flow will reach this branch if we could not stop the worker, the returned context will 
                        // be reported as blocked.
                        Log.DebugFormat("queue {0}, could not stop worker with worker context id: {1}. Adding it to the blocked list.",
                            _id, context.Id);
                        return context;
                    });

                    stopWorkerTasks.Add(task);
                }

                List<CefRequestWorkerExecutionContext> contextsWithBlockedWorker;
                try
                {
                    // Blocking wait for all the worker to be stopped
                    Task.WaitAll(stopWorkerTasks.ToArray(), cancToken);
                    // Tasks that return null stopped their worker and disposed its context; the
                    // others hold contexts that are still blocked.
                    contextsWithBlockedWorker = stopWorkerTasks.Where(t => t.Result != null)
                        .Select(t => t.Result).ToList();
                }
                catch (OperationCanceledException)
                {
                    // On cancellation every selected context is reported as blocked, including
                    // those that did stop.
                    contextsWithBlockedWorker = workersToStop;
                }

                return contextsWithBlockedWorker;
            }
        }

        private List<CefRequestWorkerExecutionContext> InternalRemoveWorkerContexts(
            Func<CefRequestWorkerExecutionContext, bool>  workerFilteringPredicate)
        {
            List<CefRequestWorkerExecutionContext> workersToStop;
            lock (_workerQueueLock)
            {
                // First we need to remove the worker context from the collection containing all the 
                // worker context since these workers should no longer serve requests.

                workersToStop = _requestWorkerContexts.Values.Where(workerFilteringPredicate).ToList();
                if (workersToStop.Any())
                {
                    Log.DebugFormat("queue {0}, method InternalRemoveWorkerContexts is removing {1} elements from the workersToStop collection",
                                        _id, workersToStop.Count);
                    workersToStop.ForEach(worker => _requestWorkerContexts.Remove(worker.Id));
                }
            }

            return workersToStop;
        }

        /// <summary>
        /// Tries to add a new Cef tab to this request worker queue.
        /// </summary>
        /// <param name="force">If set forces the addition of a new request worker.</param>
        private CefRequestWorkerExecutionContext TryAddRequestWorker(bool force = false)
        {
            Log.InfoFormat("queue {0}, trying to add a new CefTab worker.", _id);
            // Checked once before taking the lock to skip the work cheaply, and again inside it
            // because shutdown can start while waiting.
            if (_cefRequestWorkerShutdown.IsCancellationRequested)
            {
                return null;
            }

            lock (_workerQueueLock)
            {
                if (_cefRequestWorkerShutdown.IsCancellationRequested)
                {
                    return null;
                }

                // We first try to close all the worker CefRequestWorkerExecutionContext for which the worker thread has stopped 
                // unexpectedly
                Log.DebugFormat("queue {0}, removing CefTab workers with CefRequestWorkerExecutionContext.IsAlive false.", _id);
                // Dead workers are removed first so they neither count toward the maximum nor
                // appear free.
                TryStopWorkers(
                    workerFilteringPredicate: ctx => !ctx.IsAlive,
                    timeout: TimeSpan.FromMilliseconds(_tabStopTimeoutMsec),
                    cancToken: _cefRequestWorkerShutdown.Token);

                if (!force)
                {
                    // A worker is only added when the pool is below its maximum and there are at
                    // least as many queued requests as free workers. Example: with 2 free workers,
                    // 1 queued request adds nothing, while 2 queued requests do add one.
                    if (_requestWorkerContexts.Count >= _maximumTabs
                        || _renderRequests.Count < _requestWorkerContexts.Values.Count(r => r.IsFree))
                    {
                        Log.DebugFormat("queue {0}, not adding new CefTab worker. The current request contexts are {1}, " +
                                        "the current requests {2}.", _id, _requestWorkerContexts.Count, _renderRequests.Count);
                        return null;
                    }
                }

                // Checked again because TryStopWorkers blocks, and shutdown may have started
                // during it.
                if (_cefRequestWorkerShutdown.IsCancellationRequested)
                {
                    return null;
                }

                var id = Guid.NewGuid();
                var cefRequestWorkerCtx = new CefRequestWorkerExecutionContext(id);

                var startWorker = new ThreadStart(() => Consume(cefRequestWorkerCtx,
                    () => new CefTab(this, _initializeResources, cefRequestWorkerCtx.Id, _logFactory)));

                // Registered before the thread starts, so a second caller holding the lock counts
                // this worker toward the maximum.
                _requestWorkerContexts[id] = cefRequestWorkerCtx;

                // A background thread does not keep the process alive if a tab blocks during
                // shutdown.
                cefRequestWorkerCtx.WorkerThread = new Thread(startWorker) { IsBackground = true };
                cefRequestWorkerCtx.WorkerThread.Name = id.ToString();
                cefRequestWorkerCtx.WorkerThread.Start();

                return cefRequestWorkerCtx;
            }
        }

        public void StopWorkerById(Guid workerId)
        {
            TryStopWorkers(
                workerFilteringPredicate: ctx => ctx.Id == workerId,
                timeout: TimeSpan.FromMilliseconds(_tabStopTimeoutMsec),
                cancToken: CancellationToken.None);
        }

        public void OpenNewTab()
        {
            TryAddRequestWorker(true);
        }

        /// <summary>
        /// Worker thread body. The outer loop starts a fresh tab cycle; the inner loop takes
        /// requests until the queue is completed, the tab crashes or the pixel budget is exceeded.
        /// </summary>
        private void Consume(CefRequestWorkerExecutionContext ctx, Func<CefTab> cefTabFactory)
        {
            // The workerExecutionCtxCancellationSource is a token source which is linked with the worker context token
            // and the _cefRequestWorkerShutdown token. If either of them is cancelled this source is cancelled as well,
            // allowing all workers to shut down simultaneously
            using (var workerExecutionCtxCancellationSource
                = CancellationTokenSource.CreateLinkedTokenSource(ctx.CancToken, _cefRequestWorkerShutdown.Token))
            {
                // The CefTab is created inside this worker thread and only accessed from it.
                CefTab cefTab = null;
                try
                {
                    while (!workerExecutionCtxCancellationSource.IsCancellationRequested)
                    {
                        Log.Info($"queue {_id}, entering consume loop (new tab) for worker context id {ctx.Id}");
                        ctx.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Starting);

                        var frameCounter = 0;

                        ctx.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Waiting);
                        // Blocks until an item is available. Every worker takes from the same
                        // shared queue, so any free worker can take any request.
                        foreach (var rqST in _renderRequests.GetConsumingEnumerable())
                        {
                            // Set before the checks below, so a caller that times out can mark
                            // this worker as crashed.
                            rqST.ExecutionContext = ctx;

                            if (workerExecutionCtxCancellationSource.IsCancellationRequested)
                            {
                                // The item taken during shutdown is cancelled rather than dropped,
                                // so its caller does not wait until its timeout.
                                rqST.TaskSource.SetCanceled();
                                break;
                            }

                            // If the request is cancelled we cancel it
                            if (rqST.CancelToken != null && rqST.CancelToken.Value.IsCancellationRequested)
                            {
                                rqST.TaskSource.SetCanceled();
                                continue;
                            }

                            try
                            {
                                // The CefTab is lazy created for each worker on demand when the first request token 
                                // are executed. This way no unnecessary CefTabs will be generated if we have too
                                // many threads compared to current request.
                                if (cefTab == null)
                                {
                                    Log.Debug($"queue {_id}, creating new Cef tab for worker context id {ctx.Id}");
                                    cefTab = cefTabFactory();
                                    Log.Debug($"queue {_id}, created new Cef tab for worker context id {ctx.Id}");

                                    // On a new tab new Frame rendering is required so we need to reset the counter
                                    frameCounter = 0;

                                    // Stop the CefTab, this will terminate all the loaded resources so the page is re-initialized.
                                    cefTab.Stop(true);
                                    Log.Debug($"queue {_id}, initializing tab for worker context id {ctx.Id}");
                                    _initializeRendering(cefTab);
                                    Log.Debug($"queue {_id}, initialized tab for worker context id {ctx.Id}");
                                }

                                // This will pause all renderings on this page
                                cefTab.Stop(true);
                            }
                            catch (Exception e)
                            {
                                ctx.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Crashed);
                                Log.Debug($"queue {_id}, crashed tab for worker context id {ctx.Id}");
                                if (cefTab != null)
                                {
                                    Log.Debug($"queue {_id}, closing tab after crash for worker context id {ctx.Id}");
                                    cefTab.Close();
                                    cefTab = null;
                                }

                                rqST.TaskSource.SetException(e);
                                // The closed tab is cleared, so the next cycle creates a new tab.
                                break; // Break to stop consuming, the CefTab has crashed.
                            }

                            // Invoke the render action on the CefTab
                            ctx.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Running);
                            try
                            {
                                Log.Debug($"queue {_id}, running action for worker context id {ctx.Id}");
                                var val = rqST.Action(cefTab);
                                // The result is set before the size is counted, so the caller is
                                // released even if the recycle step below fails.
                                rqST.TaskSource.SetResult(null);
                                // Width times Height is an int and can overflow on very large
                                // sizes. Example: with a budget of 10,000,000, five 1920x1080
                                // renders total 10,368,000 and the tab is recycled after the
                                // fifth.
                                var pixels = val.Height * val.Width;
                                Log.Debug($"queue {_id}, finished action for worker context id {ctx.Id}: size in pixel {pixels}");
                                frameCounter += pixels;
                                // A budget of zero or less turns recycling off.
                                if (MaxRenderedPixelsPerTab > 0 && frameCounter > MaxRenderedPixelsPerTab)
                                {
                                    Log.Debug($"queue {_id}, disposing of tab after maximum pixel exceeded " +
                                              $"{MaxRenderedPixelsPerTab} for worker context id {ctx.Id}");
                                    cefTab.Dispose();
                                    cefTab = null;
                                    break; // Breaks the processing to exit this inner loop and create a new CefTab.
                                }
                            }
                            catch (OperationCanceledException e)
                            {
                                // Check if cancellation originated from the CancelToken otherwise set the whole task to
                                // failed since the wait for the tasks cancellation at the rendering location will 
                                // obviously fail without explicit cancellation handling.
                                if (e.CancellationToken == rqST.CancelToken)
                                {
                                    // If the cancel token cancelled it is a simple task that has been initiated to cancellation.
                                    rqST.TaskSource.SetCanceled();
                                }
                                else
                                {
                                    rqST.TaskSource.SetException(e);
                                }
                            }
                            catch (Exception e)
                            {
                                rqST.TaskSource.SetException(e);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    Log.ErrorFormat($"queue {_id}, context id {ctx.Id}, consume: " +
                                    $"unexpected exception: {e.Message}\n.Stack trace:\n{e.StackTrace}");
                }
                finally
                {
                    // Disposed on this thread because only the worker thread may touch its CefTab.
                    if (cefTab != null) cefTab.Dispose();

                    // This indicates that no more work can be queued on this worker
                    Log.DebugFormat($"queue {_id}, context id {ctx.Id}, exiting consume");
                    // Once Stopped, IsAlive is expected to be false, so the next
                    // TryAddRequestWorker removes this context.
                    ctx.SetStatus(CefRequestWorkerExecutionContext.RenderStatus.Stopped);
                }
            }
        }

        // Implement IDisposable.
        // Do not make this method virtual.
        // A derived class should not be able to override this method.
        public void Dispose()
        {
            Dispose(true);
            // This object will be cleaned up by the Dispose method.
            // Therefore, you should call GC.SupressFinalize to
            // take this object off the finalization queue
            // and prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }
        
        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code. Managed and unmanaged resources
        // can be disposed.
        // If disposing equals false, the method has been called by the
        // runtime from inside the finalizer and you should not reference
        // other objects. Only unmanaged resources can be disposed.
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources:
                    _renderRequests.CompleteAdding();
                    // Cancelled before disposal, so workers leave their loops even when
                    // ShutDown was not called first.
                    _cefRequestWorkerShutdown.Cancel();
                    _cefRequestWorkerShutdown.Dispose();
                }
            }

            // Set even when called from the finalizer, so no later call disposes anything.
            _disposed = true;
        }

        ~CefRequestWorkerQueue()
        {
            Dispose(false);
        }

        /// <summary>
        /// Shutdown every request worker and render thread. Returns true if the cefRequestWorkerShutdown is successful
        /// otherwise it will return false. If false is returned, it is not guaranteed that the CefRequestWorkerQueue.Dispose
        /// will be successful.
        /// </summary>
        /// <returns>Whether the shutdown is successful.</returns>
        public bool ShutDown(TimeSpan timeout)
        {
            // The CompleteAdding method will trigger the consuming enumerable
            // to break its loop.
            _renderRequests.CompleteAdding();

            // By cancelling here we will force all threads to return the CefTab
            // as soon as possible. This causes the current item to return crash keeping the workers out of the workerQueue.
            _cefRequestWorkerShutdown.Cancel();

            List<CefRequestWorkerExecutionContext> workerContextsWithBlockedTask;
            try
            {
                // The timeout applies to each worker separately and the stops run in parallel, so
                // the total wait is roughly one timeout, not one per worker.
                workerContextsWithBlockedTask = TryStopWorkers(
                    workerFilteringPredicate: ctx => true,
                    timeout: timeout,
                    cancToken: CancellationToken.None);
            }
            catch (OperationCanceledException)
            {
                Log.ErrorFormat($"queue {_id}, parallel foreach timed out during shutdown");
                return false;
            }
            catch (AggregateException ae)
            {
                var message = new StringBuilder(
                    "AggregateException thrown during shutdown with the following inner exceptions:");

                foreach (var e in ae.InnerExceptions)
                {
                    if (e is ThreadStateException)
                    {
                        message.AppendFormat($"\nThreadStateException: the thread was in Unstarted state");
                    }
                    else
                    {
                        message.AppendFormat($"\nException: {e.GetType().Name}");
                    }
                }

                Log.Error(message);
                return false;
            }

            // True only when every worker stopped within the timeout.
            return workerContextsWithBlockedTask.Count == 0;
        }

        private readonly object _workerQueueLock = new object();
        private readonly Dictionary<Guid, CefRequestWorkerExecutionContext> _requestWorkerContexts =
            new Dictionary<Guid, CefRequestWorkerExecutionContext>();

        /// <summary>
        /// Backed by a ConcurrentQueue by default, so requests are taken in FIFO order across all
        /// workers.
        /// </summary>
        private readonly BlockingCollection<WorkItem> _renderRequests =
            new BlockingCollection<WorkItem>();

        private readonly CancellationTokenSource _cefRequestWorkerShutdown =
            new CancellationTokenSource();

        private readonly Guid _id = Guid.NewGuid();
    }
}
