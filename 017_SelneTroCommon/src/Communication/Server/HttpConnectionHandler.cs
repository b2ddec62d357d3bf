/*
 * Accepts HTTP requests from a wrapped listener, routes each one by path prefix to a registered
 * request handler, and queues it for a pool of worker threads. Start opens the listener and then
 * builds the pool. It creates the permanent workers, a queue watcher that adds and cleans up
 * temporary workers, an optional monitor that publishes counters, and a thread that starts the
 * chain of asynchronous accepts. QueueRequest re-arms the accept on each callback, matches a
 * handler, validates the XRF key and adds the request to the shared queue. Workers take items from
 * that queue and pass them to the queue handler. Static helpers write string or stream responses
 * with optional gzip or deflate compression and order header values by quality factor.
 */
#define CODE_ANALYSIS

using SelneTro.Common.Logging;
using SelneTro.Common.Monitoring;
using SelneTro.Common.Security.Privileges;
using SelneTro.ExtendedFramework.Extensions;
using SelneTro.Logging;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Threading;
using System.Web;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// Thread count, active count, completed count and run state are shared between the listener
    /// callback, the workers, the watcher and the monitor. Counters are changed with Interlocked,
    /// and the thread list is guarded by locking it.
    /// </summary>
    public class HttpConnectionHandler : IDisposable, IHttpConnectionHandler
    {
        #region General

        public const string CATEGORY_REST = "REST";
        public const string CATEGORY_WEBSOCKET = "WebSocket";
        public const string CATEGORY_STATIC_CONTENT = "StaticContent";

        /// <summary>
        /// Keys are the Accept-Encoding tokens this class can produce. Each factory opens its
        /// compressor with leaveOpen set to true, so disposing the compressor flushes the
        /// compressed data without closing the response output stream.
        /// </summary>
        private static readonly Dictionary<string, GetCompressionStream> _supportedContentEncodings = new Dictionary<string, GetCompressionStream>
        {
            { "gzip", contentStream => new GZipStream(contentStream, CompressionMode.Compress, true) },
            { "deflate", contentStream => new DeflateStream(contentStream, CompressionMode.Compress, true) }
        };

        /// <summary>
        /// Compared with HttpListenerException.ErrorCode in Start, and only used to log an extra
        /// hint before the exception is rethrown.
        /// </summary>
        private const int HTTP_LISTENER_EXCEPTION_ACCESS_DENIED = 5;

        private readonly IHttpListenerWrapper _listener;
        private readonly IHttpListenerRequestContextFactory _contextFactory;
        private readonly IHttpConnectionQueueHandler _httpConnectionQueueHandler;
        private readonly IHttpConnectionQueue _httpConnectionQueue;
        private readonly IQSLog _systemLog;
        private readonly IQSLog _performanceLog;

        private readonly int _systemCoresCount;
        /// <summary>
        /// Number of permanent workers. It is the constructor multiplier times the processor count,
        /// so a multiplier of 2 on 8 cores gives 16.
        /// </summary>
        private readonly int _workerThreadsCount;
        private readonly ISystemPrivileges _systemPrivileges;
        private readonly IServerGlobalParameters _globalParameters;
        private readonly ICommonPerformanceCounterPool _commonPerformanceCounterPool;
        private readonly IXrfKeyValidator _xrfKeyValidator;

        private bool _disposed;
        /// <summary>
        /// Holds an HttpConnectionHandlerState value. It is written with Interlocked.Exchange and
        /// read through RunState with Interlocked.Read.
        /// </summary>
        private long _runState;
        private DateTime _tempThreadLastCreated; // Uninitialized value is January 1, 0001 12:00:00 AM
        /// <summary>
        /// Incremented and decremented around each item in WorkerThreadWork, so it counts the
        /// workers busy at this moment.
        /// </summary>
        private int _totalActiveThreads;
        /// <summary>
        /// Holds requests finished since the monitor last read it. The monitor swaps it back to
        /// zero each second.
        /// </summary>
        private int _completedRequests;
        private Thread _queueWatcherThread;
        private Thread _threadPoolMonitorThread;
        private ConnectionHandlerThread _connectionHandlerThread;
        private EndpointLogger _endpointLogger;
#pragma warning restore S1450

        /// <summary>
        /// Updated whenever a worker takes an item, and once when the queue watcher starts.
        /// TooSoonForNewThread uses it so that no temporary worker is added while items are still
        /// being picked up.
        /// </summary>
        public DateTime RequestLastTaken { get; set; }

        private bool ThreadsAreAvailable => IdleThreads > 0;

        /// <summary>
        /// Pool size minus busy workers. Temporary workers that have ended stay in the list until
        /// the queue watcher removes them, so they count as idle until then.
        /// </summary>
        private long IdleThreads => ThreadPoolThreadCount - _totalActiveThreads;

        private int ThreadPoolThreadCount
        {
            get
            {
                lock (_threadPool)
                {
                    return _threadPool.Count;
                }
            }
        }

        /// <summary>
        /// True while either delay is still running. The first is a fixed interval after the last
        /// item was taken. The second is an interval after the last temporary worker was created,
        /// and it grows with the pool size: (count / (D × cores))^E × K + F / cores milliseconds.
        /// For example, 16 threads, D=1, 8 cores, E=2, K=100 and F=800 give (2)^2 × 100 + 100 = 500
        /// ms. Before any temporary worker exists, the second check is measured from
        /// DateTime.MinValue.
        /// </summary>
        private bool TooSoonForNewThread
        {
            get
            {
                DateTime now = DateTime.UtcNow;
                double tooSoonRequestLastTakenMilliseconds = _globalParameters.HttpConnection.ThreadPool.CreateTempWorkerThreadCondition.X1;
                double D = _globalParameters.HttpConnection.ThreadPool.CreateTempWorkerThreadCondition.X2;

                // A D of zero would divide by zero in the formula below, so any value near zero is
                // replaced by 1.
                if (Math.Abs(D) < 0.00001)
                {
                    D = 1;
                }

                double E = _globalParameters.HttpConnection.ThreadPool.CreateTempWorkerThreadCondition.X3;
                double K = _globalParameters.HttpConnection.ThreadPool.CreateTempWorkerThreadCondition.X4;
                double F = _globalParameters.HttpConnection.ThreadPool.CreateTempWorkerThreadCondition.X5;
                return now <= RequestLastTaken.AddMilliseconds(tooSoonRequestLastTakenMilliseconds) ||
                       now <= _tempThreadLastCreated.AddMilliseconds(Math.Pow(ThreadPoolThreadCount / (D * _systemCoresCount), E) * K + F / _systemCoresCount);
            }
        }

        public string ConnectionName { get; set; } = string.Empty;

        /// <summary>
        /// Keys are path prefixes, with or without a leading slash. TryGetRequestHandler picks the
        /// longest key that prefixes the request path.
        /// </summary>
        public Dictionary<string, IRequestHandler> RequestHandlers { get; } = new Dictionary<string, IRequestHandler>();

        public virtual Guid UniqueID { get; }

        public HttpConnectionHandlerState RunState => (HttpConnectionHandlerState)Interlocked.Read(ref _runState);

        #endregion

        #region Constructor and Destructor

        public string ConnectionCategory { get; set; } = "Default";

#pragma warning disable S107 // Methods should not have too many parameters
        /// <summary>
        /// Fails fast when HttpListener is unsupported or prefixes is null. It creates the queue
        /// first, then hands that same queue to the queue-handler factory, so workers and handler
        /// share one queue. Each prefix is registered on the listener here, but listening begins
        /// only in Start.
        /// </summary>
        private HttpConnectionHandler(List<string> prefixes, IHttpListenerWrapper listener, Func<IHttpConnectionQueue> httpConnectionQueueProvider,
            Func<IHttpConnectionQueue, IHttpConnectionQueueHandler> httpConnectionQueueHandlerProvider, IHttpListenerRequestContextFactory contextFactory,
            IQSLogManager logManager, int nWorkerThreadsMultiplier, ISystemPrivileges systemPrivileges, IServerGlobalParameters globalParameters,
            ICommonPerformanceCounterPool commonPerformanceCounterPool, IXrfKeyValidator xrfKeyValidator)
        {
            _systemCoresCount = Environment.ProcessorCount;
            _workerThreadsCount = nWorkerThreadsMultiplier * _systemCoresCount;
            _systemPrivileges = systemPrivileges;
            _globalParameters = globalParameters;
            _commonPerformanceCounterPool = commonPerformanceCounterPool;
            _xrfKeyValidator = xrfKeyValidator;

            if (!HttpListener.IsSupported)
            {
                throw new NotSupportedException("HttpListener is not supported on this platform");
            }

            if (prefixes == null)
            {
                throw new ArgumentNullException("prefixes");
            }

            UniqueID = Guid.NewGuid();
            _listener = listener;
            _contextFactory = contextFactory;
            _httpConnectionQueue = httpConnectionQueueProvider();
            _httpConnectionQueueHandler = httpConnectionQueueHandlerProvider(_httpConnectionQueue);
            _disposed = false;
            _systemLog = logManager.GetLogger(Facility.System, GetType());
            _performanceLog = logManager.GetLogger(Facility.Performance, GetType());

            prefixes.ForEach(_listener.Prefixes.Add);
        }
#pragma warning restore S107

        internal HttpConnectionHandler(string prefix, IHttpListenerWrapper listener, Func<IHttpConnectionQueue, IHttpConnectionQueueHandler> httpConnectionQueueHandlerProvider,
            Func<IHttpConnectionQueue> httpConnectionQueueProvider, IHttpListenerRequestContextFactory contextFactory, IQSLogManager logManager,
            int nWorkerThreadsMultiplier, ISystemPrivileges systemPrivileges, IServerGlobalParameters globalParameters,
            ICommonPerformanceCounterPool commonPerformanceCounterPool, IXrfKeyValidator xrfKeyValidator)
            : this(
                new List<string> { prefix }, listener, httpConnectionQueueProvider, httpConnectionQueueHandlerProvider, contextFactory, logManager,
                nWorkerThreadsMultiplier, systemPrivileges, globalParameters, commonPerformanceCounterPool, xrfKeyValidator)
        {
        }

        /// <summary>
        /// Runs the Dispose pattern once. There is no finalizer work left to do, so finalization is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_requestQueue")]
        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_listener", Justification = "Listener is stopped in function 'StopAsync()'")]
        private void Dispose(bool disposing)
        {
            // no shared resources
            try
            {
                if (_disposed)
                {
                    return;
                }

                if (disposing)
                {
                    _systemLog.Info($"Disposing connection handler: {ConnectionName}".AsInvariant());
                    _endpointLogger?.Dispose();

                    _httpConnectionQueue?.Dispose();
                    _httpConnectionQueueHandler?.Dispose();

                    Stop();
                    _listener?.Dispose();
                }

                _disposed = true;
            }
            catch
            {
                // keep eating
            }
        }
        #endregion

        #region Handle request

#pragma warning disable S1450 // Private fields only used as local variables in methods should become local variables
        /// <summary>
        /// Holds both permanent and temporary workers. Every read or change of the list locks on
        /// the list itself, because the queue watcher, the monitor, new workers and Stop all touch
        /// it from different threads.
        /// </summary>
        private readonly List<ConnectionHandlerThread> _threadPool = new List<ConnectionHandlerThread>();

        /// <summary>
        /// State goes to Starting, then to Started only once the listener reports it is listening.
        /// That happens before any thread is created, because the revive logic in the worker,
        /// watcher and monitor threads only runs while the state is Started. A listener start
        /// failure is rethrown. A failure while building the threads is logged, and Stop is called
        /// instead.
        /// </summary>
        public void Start()
        {
            Interlocked.Exchange(ref _runState, (int)HttpConnectionHandlerState.Starting);
            _systemLog.Info($"Starting connection handler: {ConnectionName}".AsInvariant());

            if (!_listener.IsListening)
            {
                try
                {
                    _listener.Start();
                }
                catch (HttpListenerException e)
                {
                    // The admin hint is logged only for an access-denied error when the process
                    // lacks administrator rights. The exception is rethrown in every case.
                    if (!_systemPrivileges.IsAdministrator() && e.ErrorCode == HTTP_LISTENER_EXCEPTION_ACCESS_DENIED)
                    {
                        _systemLog.Error(
                            "The service is running without administrator privileges. See documentation for how to run Sense as a user without local administrator privileges.");
                    }

                    throw;
                }
            }

            if (_listener.IsListening)
            {
                Interlocked.Exchange(ref _runState, (int)HttpConnectionHandlerState.Started);
            }

            try
            {
                InitializeThreadsAndStartProcessing();
            }
            catch (Exception exception)
            {
                _systemLog.Error($"Unexpected exception in connection handler: {ConnectionName}".AsInvariant(), exception);
                Stop();
            }
        }

        /// <summary>
        /// A second call returns at once while stopping or stopped. It aborts the accept thread,
        /// the watcher, the monitor if one was created, and every pooled worker, then stops the
        /// listener. The finally block sets Stopped even when an abort throws.
        /// </summary>
        public void Stop()
        {
            try
            {
                if (_runState == (int)HttpConnectionHandlerState.Stopping || _runState == (int)HttpConnectionHandlerState.Stopped)
                {
                    return;
                }

                Interlocked.Exchange(ref _runState, (int)HttpConnectionHandlerState.Stopping);
                _systemLog.Info($"Stopping connection handler: {ConnectionName}".AsInvariant());

                _connectionHandlerThread.Abort();
                _queueWatcherThread.Abort();
                _threadPoolMonitorThread?.Abort();
                lock (_threadPool)
                {
                    foreach (var thread in _threadPool)
                    {
                        thread.Abort();
                    }
                }

                if (_listener.IsListening)
                {
                    _listener.Stop();
                }
            }
            catch (Exception exception)
            {
                _systemLog.Info($"Exception when stopping connection handler: {ConnectionName}".AsInvariant(), exception);
            }
            finally
            {
                Interlocked.Exchange(ref _runState, (int)HttpConnectionHandlerState.Stopped);
                _systemLog.Info($"Stopped connection handler: {ConnectionName}".AsInvariant());
            }
        }

        /// <summary>
        /// Creates the endpoint logger before any worker, because WorkerThreadWork asks it for a
        /// request tracker. The accept thread is started last, so that workers already exist when
        /// the first request is queued.
        /// </summary>
        private void InitializeThreadsAndStartProcessing()
        {
            _endpointLogger = new EndpointLogger(_workerThreadsCount, _systemLog, _performanceLog, ConnectionName);

            _totalActiveThreads = 0;

            _systemLog.Info($"Creating {_workerThreadsCount} permanent worker threads for connection handler: {ConnectionName}".AsInvariant());
            for (int _ = 0; _ < _workerThreadsCount; _++)
            {
                CreateAddAndStartWorkerThread();
            }

            CreateAndStartQueueWatcherThread();
            CreateAndStartThreadPoolMonitorThread();
            CreateAndStartConnectionHandlerThread();
        }

        private void CreateAddAndStartWorkerThread()
        {
            var threadObject = new ConnectionHandlerThread(WorkerThread)
            {
                IsBackground = true
            };

            lock (_threadPool)
            {
                _threadPool.Add(threadObject);
            }

            threadObject.Start();
        }

        /// <summary>
        /// Records the creation time after the thread starts. TooSoonForNewThread reads that time
        /// to space out further temporary workers.
        /// </summary>
        private void CreateAddAndStartTempWorkerThread(TimeSpan lifeSpan)
        {
            _systemLog.Debug($"Creating temporary worker thread for connection handler: {ConnectionName}, life span: {lifeSpan}".AsInvariant());

            var threadObject = new ConnectionHandlerThread(() => TempWorkerThread(lifeSpan))
            {
                IsBackground = true
            };

            lock (_threadPool)
            {
                _threadPool.Add(threadObject);
            }

            threadObject.Start();

            _tempThreadLastCreated = DateTime.UtcNow;
        }

        private void CreateAndStartQueueWatcherThread()
        {
            _queueWatcherThread = new Thread(QueueWatcherThread)
            {
                IsBackground = true
            };
            _queueWatcherThread.Start();
        }

        /// <summary>
        /// With no counter pool there is nothing to publish, so no monitor thread is created and
        /// _threadPoolMonitorThread stays null.
        /// </summary>
        private void CreateAndStartThreadPoolMonitorThread()
        {
            if (_commonPerformanceCounterPool == null)
            {
                return;
            }

            _threadPoolMonitorThread = new Thread(ThreadPoolMonitorThread)
            {
                IsBackground = true
            };
            _threadPoolMonitorThread.Start();
        }

        /// <summary>
        /// This thread only issues the first BeginGetContext and then ends. Later accepts are
        /// re-armed from inside QueueRequest on the listener's callback threads.
        /// </summary>
        private void CreateAndStartConnectionHandlerThread()
        {
            _connectionHandlerThread = new ConnectionHandlerThread(() =>
                _listener.BeginGetContext(QueueRequest, null)
            );

            _connectionHandlerThread.Start();
        }
        #endregion

        private delegate Stream GetCompressionStream(Stream contentStream);

        #region Worker thread

        /// <summary>
        /// Blocks on Take until an item arrives and loops until it is aborted. On any other
        /// exception while started and listening, it starts a replacement worker. The failed thread
        /// ends and is later removed from the list as Stopped.
        /// </summary>
        private void WorkerThread()
        {
            try
            {
                while (true)
                {
                    var item = _httpConnectionQueue.Take();

                    WorkerThreadWork(item);
                }
            }
            catch (Exception exception)
            {
                switch (exception)
                {
                    // Resetting the abort lets the thread end quietly through this handler during
                    // Stop.
                    case ThreadAbortException _:
                        Thread.ResetAbort();
                        break;

                    default:
                        if (RunState == HttpConnectionHandlerState.Started && _listener.IsListening)
                        {
                            _systemLog.Info(
                                $"Reviving worker thread for connection handler: {ConnectionName}, due to unexpected exception".AsInvariant(),
                                exception);
                            CreateAddAndStartWorkerThread();
                        }
                        else
                        {
                            _systemLog.Info(
                                $"Worker thread for connection handler: {ConnectionName}, encountered an unexpected exception".AsInvariant(),
                                exception);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Ends normally when no item arrives within lifeSpan. Once it has stopped, the queue
        /// watcher removes it from the pool.
        /// </summary>
        private void TempWorkerThread(TimeSpan lifeSpan)
        {
            try
            {
                while (true)
                {
                    if (!_httpConnectionQueue.TryTake(out var item, lifeSpan))
                    {
                        break;
                    }

                    WorkerThreadWork(item);
                    // When idle threads are plentiful relative to the pool, the wait is cut so
                    // that surplus temporary workers end sooner. For example, with a factor of 2,
                    // 6 idle of 10 threads gives 12 > 10, and a divisor of 2 halves a 400 ms life
                    // span to 200 ms. The cut repeats after each item while the condition holds.
                    if (IdleThreads * _globalParameters.HttpConnection.ThreadPool.AdjustTempWorkerThreadLifeSpanCondition.X1 > ThreadPoolThreadCount)
                    {
                        lifeSpan = TimeSpan.FromMilliseconds(lifeSpan.TotalMilliseconds / _globalParameters.HttpConnection.ThreadPool.AdjustedTempWorkerThreadLifeSpan.X1);
                    }
                }
            }
            catch (Exception exception)
            {
                switch (exception)
                {
                    case ThreadAbortException _:
                        Thread.ResetAbort();
                        break;

                    default:
                        _systemLog.Info(
                            $"Temporary worker thread for connection handler: {ConnectionName}, encountered an unexpected exception".AsInvariant(),
                            exception);
                        break;
                }
            }
        }

        /// <summary>
        /// The finally block runs even on the early return when the listener has stopped. The item
        /// is always cleared from duplicate tracking, the active count is restored, and the item is
        /// disposed.
        /// </summary>
        private void WorkerThreadWork(IHttpConnectionQueueItem item)
        {
            int activeThreadsCheck = Interlocked.Increment(ref _totalActiveThreads);
            RequestLastTaken = DateTime.UtcNow;

            try
            {
                if (_listener == null || !_listener.IsListening)
                {
                    return;
                }

                // The tracker gets the active count as it was right after this worker's increment,
                // and it is disposed when the handler returns or throws.
                using var _ = _endpointLogger?.GetRequestTracker(item, activeThreadsCheck);
                _httpConnectionQueueHandler.HandleItem(item);
            }
            finally
            {
                _httpConnectionQueue.RemoveFromPossibleDuplication(item);
                Interlocked.Decrement(ref _totalActiveThreads);
                // An item may stand for duplicate requests merged into it, so it adds one for
                // itself plus its duplicates. Two duplicates add 3.
                Interlocked.Add(ref _completedRequests, 1 + item.NoOfRequestDuplicates);
                item.Dispose();
            }
        }

        #endregion

        #region Queue watcher thread

        /// <summary>
        /// Every pass either sleeps for 100 ms or adds one temporary worker. A worker is added only
        /// when no thread is idle and neither delay in TooSoonForNewThread is running. The pass
        /// then removes all pooled threads whose state is Stopped.
        /// </summary>
        private void QueueWatcherThread()
        {
            try
            {
                RequestLastTaken = DateTime.UtcNow;
                while (true)
                {
                    if (ThreadsAreAvailable || TooSoonForNewThread)
                    {
                        Thread.Sleep(TimeSpan.FromMilliseconds(100));
                    }
                    else
                    {
                        // The initial life span shrinks as the pool grows. For example, a base of
                        // 1000 ms on 8 cores with 16 threads gives 1000 × 8 / 16 = 500 ms.
                        // Math.Max keeps an empty pool from dividing by zero.
                        CreateAddAndStartTempWorkerThread(TimeSpan.FromMilliseconds(_globalParameters.HttpConnection.ThreadPool.InitialTempWorkerThreadLifeSpan.X1 * _systemCoresCount / Math.Max(ThreadPoolThreadCount, 1)));
                    }

                    List<ConnectionHandlerThread> stoppedThreads;

                    lock (_threadPool)
                    {
                        // The stopped threads are copied to a list under the lock. The lock is
                        // taken again for removal, so the Debug log is not written while holding
                        // it.
                        stoppedThreads = _threadPool.Where(thread => thread.State == ThreadState.Stopped).ToList();
                    }

                    if (stoppedThreads.Any())
                    {
                        _systemLog.Debug($"Cleaning up {stoppedThreads.Count} stopped temporary worker thread(s) for connection handler: {ConnectionName}"
                            .AsInvariant());

                        lock (_threadPool)
                        {
                            stoppedThreads.ForEach(stoppedThread => _threadPool.Remove(stoppedThread));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                switch (exception)
                {
                    case ThreadAbortException _:
                        Thread.ResetAbort();
                        break;
                }

                // Checked after every exit, abort included. During Stop the state is already
                // Stopping, so an aborted watcher is not revived.
                if (RunState == HttpConnectionHandlerState.Started && _listener.IsListening)
                {
                    _systemLog.Info(
                        $"Reviving queue watcher thread for connection handler: {ConnectionName}, due to unexpected exception".AsInvariant(),
                        exception);
                    CreateAndStartQueueWatcherThread();
                }
            }
        }

        #endregion

        #region Thread-pool monitor thread

        /// <summary>
        /// Once a second it publishes pool size, busy count, queue length and completed requests.
        /// Swapping _completedRequests to zero makes each reading cover only the last interval.
        /// </summary>
        private void ThreadPoolMonitorThread()
        {
            try
            {
                while (true)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(1));

#pragma warning disable S3358 // Ternary operators should not be nested
                    int completedRequestsPerSecond = Interlocked.Exchange(ref _completedRequests, 0) / 1; // Intent: To make Sonar happy about the magic number (we want one second in denominator)
#pragma warning restore S3358 // Ternary operators should not be nested

                    _commonPerformanceCounterPool?.Update(CommonPerformanceCounterName.HttpConnection_ThreadPool_TotalThreadCount, ThreadPoolThreadCount);
                    _commonPerformanceCounterPool?.Update(CommonPerformanceCounterName.HttpConnection_ThreadPool_ActiveThreadCount, _totalActiveThreads);
                    _commonPerformanceCounterPool?.Update(CommonPerformanceCounterName.HttpConnection_ThreadPool_RequestQueueSize, _httpConnectionQueue.Count);
                    _commonPerformanceCounterPool?.Update(CommonPerformanceCounterName.HttpConnection_ThreadPool_CompletedRequestsPerSecond, completedRequestsPerSecond);
                }
            }
            catch (Exception exception)
            {
                switch (exception)
                {
                    case ThreadAbortException _:
                        Thread.ResetAbort();
                        break;
                }

                // As in the queue watcher, it revives only while Started and listening, so an
                // abort during Stop ends the thread.
                if (RunState == HttpConnectionHandlerState.Started && _listener.IsListening)
                {
                    _systemLog.Info(
                        $"Reviving thread pool monitor thread for connection handler: {ConnectionName}, due to unexpected exception".AsInvariant(),
                        exception);
                    CreateAndStartThreadPoolMonitorThread();
                }
            }
        }

        #endregion

        #region Listener

        /// <summary>
        /// Re-arms BeginGetContext before EndGetContext, so the next connection can be accepted
        /// while this one is routed. If the listener has stopped, it returns without re-arming,
        /// which ends the chain. A path with no handler is answered 404 and never queued. The XRF
        /// check is lenient when the handler does not require it, and its result travels on the
        /// context for later stages.
        /// </summary>
        private void QueueRequest(IAsyncResult result)
        {
            try
            {
                if (!_listener.IsListening)
                {
                    return;
                }

                _listener.BeginGetContext(QueueRequest, null);

                var wrapperContext = _listener.EndGetContext(result);
                var requestContext = _contextFactory.CreateContext(wrapperContext, wrapperContext.Request.RawUrl, ConnectionName, ConnectionCategory);
                requestContext.SetState(ContextState.Arrived);

                try
                {
                    string pathAndQuery = wrapperContext.Request.Url.PathAndQuery;

                    if (!TryGetRequestHandler(pathAndQuery, RequestHandlers, out var requestHandler))
                    {
                        requestContext.SetState(ContextState.Served, HttpStatusCode.NotFound);
                        return;
                    }

                    requestContext.IsXrfKeyOk = _xrfKeyValidator.ValidateAndWashXrfKey(wrapperContext, !requestHandler.RequireXRFValidation);

                    _httpConnectionQueue.Add(requestContext, requestHandler);
                }
                catch (Exception exception)
                {
                    requestContext.SetState(ContextState.Error, exception: exception);
                    _systemLog.Error("Error when handling request", exception);
                }
            }
            catch (Exception exception)
            {
                switch (exception)
                {
                    case HttpListenerException _:
                        _systemLog.Info(
                            $"Connection handler thread for connection handler: {ConnectionName}, encountered an HttpListenerException".AsInvariant(),
                            exception);
                        break;

                    case ThreadAbortException _:
                        Thread.ResetAbort();
                        break;

                    default:
                        _systemLog.Info(
                            $"Connection handler thread for connection handler: {ConnectionName}, encountered an unexpected exception".AsInvariant(),
                            exception);
                        break;
                }
            }
        }

        #endregion

        #region Respond

        /// <summary>
        /// An empty Content-Type is treated as HTML: the body is HTML-encoded and the type is set
        /// to text/html. A UTF-8 charset is appended only for a non-empty body whose Content-Type
        /// has no parameters yet. Headers are set before the body is written. The recording gets
        /// the uncompressed string and its character count, not the byte count sent.
        /// </summary>
        public static void WriteResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording, string response)
        {
            if (string.IsNullOrEmpty(httpResponse.ContentType))
            {
                response = HttpUtility.HtmlEncode(response);
                httpResponse.Headers["Content-Type"] = "text/html";
            }

            var acceptedContentEncodings = GetHeaderValuesByQualityFactor(httpRequest.Headers, "Accept-Encoding");
            var encoding = System.Text.Encoding.UTF8;

            if (response.Length > 0 &&
                httpResponse.Headers.AllKeys.Contains("Content-Type") &&
                !httpResponse.Headers[HttpResponseHeader.ContentType].Contains(";"))
            {
                httpResponse.Headers[HttpResponseHeader.ContentType] += "; charset=" + encoding.WebName;
            }

            var bufferToWrite = encoding.GetBytes(response);

            // Takes the first client encoding, already ordered by quality factor, that matches a
            // supported key case-insensitively. For example, "deflate;q=0.5, gzip" selects gzip,
            // and "br" selects nothing, so the body is sent uncompressed.
            string acceptedEncoding = acceptedContentEncodings.Select(encoding => _supportedContentEncodings.Keys.FirstOrDefault(x => x.Equals(encoding, StringComparison.CurrentCultureIgnoreCase))).FirstOrDefault(x => x != null);
            if (acceptedEncoding != null)
            {
                httpResponse.Headers.Add(HttpResponseHeader.ContentEncoding, acceptedEncoding);
                // Disposing the compressor flushes its final block. The response stream itself
                // stays open because of leaveOpen.
                using (var outputStream = _supportedContentEncodings[acceptedEncoding](httpResponse.OutputStream))
                {
                    outputStream.Write(bufferToWrite, 0, bufferToWrite.Length);
                }
            }
            else
            {
                httpResponse.OutputStream.Write(bufferToWrite, 0, bufferToWrite.Length);
            }

            httpRecording.IfNotNull(recording =>
            {
                recording.Response.Body = response;
                recording.Response.BodyLength = response.Length;
            });
        }

        /// <summary>
        /// Only file and memory streams are accepted. Bytes are copied without compression, from
        /// the stream's current position, in 8192-byte chunks. The recording keeps a placeholder
        /// body, with the length set to -1 when the stream cannot seek.
        /// </summary>
        public static void WriteResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording,
            Stream stream)
        {
            if (httpRequest == null)
            {
                throw new ArgumentNullException("httpRequest");
            }
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }
            if (stream.IsNot<FileStream>() && stream.IsNot<MemoryStream>())
            {
                throw new ArgumentException("Invalid argument", "stream");
            }
            stream.CopyTo(httpResponse.OutputStream, 8192);

            httpRecording.IfNotNull(recording =>
            {
                recording.AddCustomValue("Record Info", $"Response body is provided by a {stream.GetType().Name}".AsInvariant());
                recording.Response.Body = "<bytes>";
                recording.Response.BodyLength = stream.CanSeek ? stream.Length : -1;
            });
        }

        /// <summary>
        /// Returns null when the header is absent or holds no usable value.
        /// </summary>
        public static string GetPreferredLanguage(NameValueCollection httpRequestHeaders)
        {
            return GetHeaderValuesByQualityFactor(httpRequestHeaders, "Accept-Language").FirstOrDefault();
        }

        /// <summary>
        /// Returns an empty list when the header is missing, and the lookup is case-sensitive on
        /// the header name. Each comma-separated entry is split on ';' and space, and its q= part
        /// is found with a case-insensitive prefix check, defaulting to "q=1". Entries are sorted
        /// by that text in descending order. The stable sort keeps ties in header order, so
        /// "en;q=0.8, sv" gives sv first, then en.
        /// </summary>
        public static List<string> GetHeaderValuesByQualityFactor(NameValueCollection httpRequestHeaders, string headerName)
        {
            var headerValues = new List<string>();
            if (httpRequestHeaders.AllKeys.Contains(headerName))
            {
                headerValues.Clear();
                headerValues.AddRange(httpRequestHeaders[headerName]
                    .Split(',')
                    .Select(headerValue => headerValue.Split("; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                    .Where(headerValueSplit => headerValueSplit.Length > 0 && !string.IsNullOrEmpty(headerValueSplit[0]))
                    .Select(headerValueSplit => new { Value = headerValueSplit[0], QualityFactor = headerValueSplit.Skip(1).FirstOrDefault(x => x.StartsWith("q=", StringComparison.CurrentCultureIgnoreCase)) ?? "q=1" })
                    .OrderByDescending(x => x.QualityFactor)
                    .Select(x => x.Value));
            }
            return headerValues;
        }
        #endregion

        #region Request

        /// <summary>
        /// Keys are tried longest first, and each key with a leading slash added must equal that
        /// many leading characters of the path, ignoring case. For keys "api" and "api/v1", the
        /// path "/api/v1/x?y" picks "api/v1". The match is by characters, so "/apix" also matches
        /// "api". An empty key is never returned, because of the IsNullOrEmpty check.
        /// </summary>
        private bool TryGetRequestHandler(string pathAndQuery, Dictionary<string, IRequestHandler> requestHandlers, out IRequestHandler requestHandler)
        {
            requestHandler = null;
            string matchingPath = requestHandlers.Keys.OrderByDescending(path => path.Length).FirstOrDefault(path =>
            {
                string processedPath = EnsureLeadingChar(path, '/');
                return processedPath.Equals(pathAndQuery.Substring(0, Math.Min(pathAndQuery.Length, processedPath.Length)), StringComparison.OrdinalIgnoreCase);
            });
            return !string.IsNullOrEmpty(matchingPath) && requestHandlers.TryGetValue(matchingPath, out requestHandler);
        }

        /// <summary>
        /// Null and empty input are returned as they are.
        /// </summary>
        private static string EnsureLeadingChar(string input, char character)
        {
            if (!string.IsNullOrEmpty(input) && input[0] != character)
            {
                return character + input;
            }

            return input;
        }

        #endregion

        public delegate void HandleRequest(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse, IHttpRecording httpRecording);

        /// <summary>
        /// Wraps a Thread so the pool can start, abort and inspect workers. State lets the queue
        /// watcher find ended threads.
        /// </summary>
        private class ConnectionHandlerThread
        {
            private readonly Thread _thread;

            public ConnectionHandlerThread(ThreadStart start)
            {
                _thread = new Thread(start);
            }

            public void Start()
            {
                _thread.Start();
            }

            public void Join()
            {
                _thread.Join();
            }

            public void Abort()
            {
                _thread.Abort();
            }

            public bool IsAlive => _thread.IsAlive;

            public ThreadState State => _thread.ThreadState;

            public bool IsBackground
            {
                get => _thread.IsBackground;
                set => _thread.IsBackground = value;
            }
        }
    }
}
