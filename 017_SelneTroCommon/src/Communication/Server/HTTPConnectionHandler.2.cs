/*
 * Serves HTTP requests by moving each accepted listener context through a blocking queue to a pool
 * of worker threads, which check the client certificate, apply the XSRF key check, route the
 * request to the handler with the longest matching path prefix and then close the response.
 * Accepting is a self-renewing chain of BeginGetContext callbacks; a watcher thread adds
 * short-lived workers when every pooled thread is busy and prunes stopped ones. The run state, the
 * queue, the pool list and the active-thread counter are shared across all these threads. Start
 * must run before requests are served, and Stop or Dispose shuts the threads and listener down.
 */
using SelneTro.Common.Security.Privileges;
using SelneTro.Communication;
using SelneTro.Communication.Security;
using SelneTro.Communication.Security.Certificates;
using SelneTro.Logging;
using SelneTro.Net;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;

namespace SelneTro.Common.Communication.Server
{
  public partial class HTTPConnectionHandler : IConnectionHandler, IDisposable, IHTTPConnectionHandler
  {
    /// <summary>
    /// Compared with HttpListenerException.ErrorCode in Start to tell a missing-privilege failure
    /// apart from other listener start failures.
    /// </summary>
    private const int HTTP_LISTENER_EXCEPTION_ACCESS_DENIED = 5;
    private const string XRF_KEY_NAME = "xrfkey"; // Per QS conven1tion
    /// <summary>
    /// A valid XSRF key must have exactly this many characters; IsValidXRF rejects any other
    /// length.
    /// </summary>
    private const int XRF_KEY_LENGTH = 16;
    private readonly IHttpListenerWrapper _listener;
    private bool _disposed;
    /// <summary>
    /// Holds an HTTPConnectionHandlerState as a long so every change can go through Interlocked;
    /// read it through RunState.
    /// </summary>
    private long _runState;
    private readonly Func<IX509ChainWrapper> _chainProvider;
    private readonly ICertSetup _certSetup;
    private readonly IQSLog _systemLog;
    private readonly IQSLog _trafficLog;
    private readonly int _systemCoresCount;
    private readonly int _workerThreadsCount;
    private readonly ISystemPrivileges _systemPrivileges;
    /// <summary>
    /// Filled by QueueRequest and drained by both permanent and temporary workers; Take and TryTake
    /// block until a context arrives.
    /// </summary>
    protected BlockingCollection<IHttpListenerContextWrapper> _requestQueue;

    /// <summary>
    /// Holds permanent and temporary workers alike; all access from several threads is wrapped in
    /// lock on the list itself.
    /// </summary>
    protected List<ConnectionHandlerThread> _threadPool;
    /// <summary>
    /// Number of workers currently inside ListenerCallback, changed only with Interlocked; compared
    /// against the pool size to decide whether a worker is idle.
    /// </summary>
    public long _totalActiveThreads;
    private Thread _queueWatcherThread;
    private ConnectionHandlerThread _connectionHandlerThread;

    public string ConnectionName { get; set; }
    public Dictionary<string, IRequestHandler> RequestHandlers { get; }

    public HTTPConnectionHandlerState RunState
    {
      // Interlocked.Read gives an atomic read of the 64-bit field even on 32-bit processes.
      get { return (HTTPConnectionHandlerState)Interlocked.Read(ref _runState); }
    }

    public virtual Guid UniqueID { get; private set; }

    /// <summary>
    /// When a thread in the thread pool runs out of work it sets
    /// its last request time. The queue watcher uses this to tell 
    /// whether to create another temporarily thread or not. The queue
    /// watcher shouldn't create more threads too soon after either a 
    /// prior thread that ran out of work, or after creating a thread.
    /// </summary>
    public DateTime RequestLastTaken { get; set; }

    private bool TooSoonForNewThread
    {
      // True within 250 ms after a worker last took a request, or after the watcher started, so
      // the watcher waits rather than adding a thread right away.
      get { return DateTime.UtcNow <= RequestLastTaken.AddMilliseconds(250.0); }
    }

    private bool ThreadsAreAvailable
    {
      // True when fewer workers are busy than exist in the pool, e.g. 3 active of 8 pooled means
      // an idle worker can take the next request.
      get { return _totalActiveThreads < _threadPool.Count; }
    }

    private bool TooManyThreadsThreshold
    {
      // Soft limit of 21 threads per core, e.g. 84 on 4 cores; beyond it the watcher still adds
      // threads but with a shorter life span and a longer pause.
      get { return _threadPool.Count > (_systemCoresCount * 21); }
    }

    private TimeSpan ShortQueueWatcherSleep
    {
      // Pause grows with the pool: 40 pooled threads give a 40 ms sleep after adding a temporary
      // worker.
      get { return TimeSpan.FromMilliseconds(_threadPool.Count); }
    }

    private TimeSpan LongQueueWatcherSleep
    {
      // Seven times the short pause, e.g. 280 ms for 40 pooled threads, used once the pool is past
      // the thread threshold.
      get { return TimeSpan.FromMilliseconds(_threadPool.Count*7); }
    }

    /// <summary>
    /// Wraps the single prefix in a one-element list and passes every other argument to the
    /// list-based constructor.
    /// </summary>
    public HTTPConnectionHandler(string prefix,
                                 IHttpListenerWrapper listener,
                                 Func<IX509ChainWrapper> chainProvider,
                                 ICertSetup certSetup,
                                 IQSLogManager logManager,
                                 bool recordToFile,
                                 int nWorkerThreadsMultiplier,
                                 ISystemPrivileges systemPrivileges)
      : this(new List<string>() { prefix }, listener, chainProvider, certSetup, logManager, recordToFile, nWorkerThreadsMultiplier, systemPrivileges)
    {
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_requestQueue")]
    [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_listener", Justification = "Listener is stopped in function 'StopAsync()'")]
    private void Dispose(bool disposing)
    {
      try
      {
        if (_disposed) return;
        if (disposing)
        {
          _systemLog.Info($"Disposing connection handler: {ConnectionName}");

          // Dispose managed resources.
          _requestQueue?.Dispose();

          // Stop stops the accept chain, the watcher, the pooled threads and the listener before
          // the listener itself is disposed.
          Stop();

          _listener?.Dispose();
        }

        _disposed = true;
      }
      catch
      {
        // Don't crash, as this method may be the result of a failed start attempt.
      }
    }

    public void Start()
    {
      // Starting is set first so a concurrent Stop or the threads' revive checks never see Started
      // before the listener is actually running.
      Interlocked.Exchange(ref _runState, (long)HTTPConnectionHandlerState.Starting);
      _systemLog.Info($"Starting connection handler: {ConnectionName}");

      if (!_listener.IsListening)
      {
        try
        {
          _listener.Start();
        }
        catch (HttpListenerException e)
        {
          //We want to refuse to run if we are not running as administrator since we'll have no problems listening on the ports 
          //anyway in TaskScheduler, Windows Service and Command Prompt or Powershell with Run as Adminstrator rights.
          if (!_systemPrivileges.IsAdministrator() && e.ErrorCode == HTTP_LISTENER_EXCEPTION_ACCESS_DENIED)
          {
            _systemLog.Error("The service is running without administrator privileges. See documentation for how to run Sense as a user without local administrator privileges.");
          }

          throw;
        }
      }

      // State becomes Started only if the listener really listens; otherwise it stays Starting,
      // and workers then never revive themselves after an error.
      if (_listener.IsListening)
      {
        Interlocked.Exchange(ref _runState, (long)HTTPConnectionHandlerState.Started);
      }
      
      try
      {
        InitializeThreadsAndStartProcessing();
      }
      catch (Exception exception)
      {
        _systemLog.Error($"Unexpected exception in connection handler: {ConnectionName}", exception);
        // A failure while creating threads is logged and turns into a full Stop rather than
        // propagating out of Start.
        Stop();
      }
    }

    private void InitializeThreadsAndStartProcessing()
    {
      // Reset so the counter matches the freshly created pool and ThreadsAreAvailable starts from
      // zero busy workers.
      _totalActiveThreads = 0;

      _systemLog.Info($"Creating {_workerThreadsCount} permanent worker threads for connection handler: {ConnectionName}");
      
      for (var i = 0; i < _workerThreadsCount; ++i)
      {
        CreateAddAndStartWorkerThread();
      }

      // The watcher and the accept chain start only after all permanent workers exist, so the
      // first queued requests already have consumers.
      CreateAndStartQueueWatcherThread();
      CreateAndStartConnectionHandlerThread();
    }
    
    private void CreateAddAndStartWorkerThread()
    {
      // Permanent workers run WorkerThreadSequence and block on the queue indefinitely; as
      // background threads they do not keep the process alive.
      var workerThread = new ConnectionHandlerThread(WorkerThreadSequence)
      {
        IsBackground = true 
      };

      lock (_threadPool)
      {
        _threadPool.Add(workerThread);
      }

      workerThread.Start();
    }

    private void CreateAddAndStartTempWorkerThread(TimeSpan lifeSpan)
    {
      _systemLog.Debug($"Creating temporary worker thread for connection handler: {ConnectionName}, life span: {lifeSpan}");

      // The temporary worker exits on its own once no request arrives within lifeSpan, after which
      // the watcher removes it from the pool.
      var workerThread = new ConnectionHandlerThread(() => TempWorkerThreadSequence(lifeSpan))
      {
        IsBackground = true
      };

      lock (_threadPool)
      {
        _threadPool.Add(workerThread);
      }

      workerThread.Start();
    }

    private void CreateAndStartQueueWatcherThread()
    {
      _queueWatcherThread = new Thread(QueueWatcherThreadSequence)
      {
        IsBackground = true
      };

      _queueWatcherThread.Start();
    }

    private void CreateAndStartConnectionHandlerThread()
    {
      // The thread only issues the first BeginGetContext and ends; every later accept is started
      // from QueueRequest, so the chain runs on callback threads.
      _connectionHandlerThread = new ConnectionHandlerThread(() => { _listener.BeginGetContext(QueueRequest, null); });
      _connectionHandlerThread.Start();
    }

    private void WorkerThreadSequence()
    {
      try
      {
        for (; ; )
        {
          // Blocks until QueueRequest adds a context; a disposed or otherwise failing queue throws
          // and ends the loop through the catch below.
          var context = _requestQueue.Take();

          //This will update how many threads are active. The queue watcher will
          //use this to decide whether to start a new thread temporarily.
          Interlocked.Increment(ref _totalActiveThreads);

          context.State = ContextState.Running;
          context.LastTimeChecked = DateTime.UtcNow;

          //This will indicate to the queue watcher if we're waiting and waiting for new things
          RequestLastTaken = DateTime.UtcNow;

          try
          {
            // The finally block always records Served and decrements the counter, even when
            // ListenerCallback throws, so the active count cannot drift upward.
            ListenerCallback(context);
          }
          finally
          {
            context.LastTimeChecked = DateTime.UtcNow;
            context.State = ContextState.Served;

            //Indicate to the queue watcher that this thread is available
            Interlocked.Decrement(ref _totalActiveThreads);
          }
        }
      }
      catch (Exception exception)
      {
        // ResetAbort cancels the abort raised by Stop so the thread ends quietly instead of
        // rethrowing at the end of the catch.
        if (exception is ThreadAbortException)
        {
          Thread.ResetAbort();
        }
        else if (RunState == HTTPConnectionHandlerState.Started && _listener.IsListening)
        {
          //Something weird happened, and will try and revive the thread but this should never happen.
          _systemLog.Info($"Reviving worker thread for connection handler: {ConnectionName}, due to unexpected exception", exception);
          // A replacement permanent worker is created only while the handler is Started and
          // listening; the failed thread ends and is later pruned as Stopped.
          CreateAddAndStartWorkerThread();
        }
        else
        {
          _systemLog.Info($"Worker thread for connection handler: {ConnectionName}, encountered an unexpected exception", exception);
        }
      }
    }

    private void TempWorkerThreadSequence(TimeSpan lifeSpan)
    {
      try
      {
        for (; ; )
        {
          IHttpListenerContextWrapper context;

          //This will terminate the thread if it doesn't gets any new jobs within the timespan
          if (!_requestQueue.TryTake(out context, lifeSpan)) 
          {
            // No more work, terminate this thread
            return;
          }

          //This will update how many threads are active. The queue watcher will
          //use this to decide whether to start a new thread temporarily.
          Interlocked.Increment(ref _totalActiveThreads);

          context.State = ContextState.Running;
          context.LastTimeChecked = DateTime.UtcNow;

          //This will indicate to the queue watcher if we're waiting and waiting for new things
          RequestLastTaken = DateTime.UtcNow;

          try
          {
            ListenerCallback(context);
          }
          finally
          {
            context.LastTimeChecked = DateTime.UtcNow;
            context.State = ContextState.Served;

            //Indicate to the queue watcher that this thread is available
            Interlocked.Decrement(ref _totalActiveThreads);
          }
        }
      }
      catch (Exception exception)
      {
        if (exception is ThreadAbortException)
        {
          Thread.ResetAbort();
        }
        else
        {
          // Unlike permanent workers, a failing temporary worker is never replaced; the watcher
          // creates new ones on demand instead.
          _systemLog.Info($"Temporary worker thread for connection handler: {ConnectionName}, encountered an unexpected exception", exception);
        }
      }
    }

    private void QueueWatcherThreadSequence()
    {
      try
      {
        // Initialising the timestamp makes TooSoonForNewThread true for the first 250 ms, so no
        // temporary thread is added at startup.
        RequestLastTaken = DateTime.UtcNow;

        for(;;)
        {
          // Any idle worker or a recent take means no extra thread is needed; the watcher polls
          // again after 100 ms.
          if (TooSoonForNewThread || ThreadsAreAvailable)
          {
            Thread.Sleep(TimeSpan.FromMilliseconds(100));
          }
          else if (!TooManyThreadsThreshold) //There are not too many threads in the pool
          {
            // Reached only when every pooled worker is busy and no request was taken for 250 ms,
            // meaning the queue is likely backing up.
            CreateAddAndStartTempWorkerThread(TimeSpan.FromSeconds(60)); //Longer life span for temporary thread
            ShortSleepFromCreatingTempWorkerThread();
          }
          else // Too many threads in the pool already
          {
            // Past the threshold a 10-second life span lets surplus threads drain away sooner, and
            // the longer pause slows further growth.
            CreateAddAndStartTempWorkerThread(TimeSpan.FromSeconds(10)); //Shorter life span to allow for existing threads to be terminated
            LongSleepFromCreatingTempWorkerThread();
          }

          //Find threads that are stopped and remove them from the pool
          var stopped = new List<ConnectionHandlerThread>();

          lock (_threadPool)
          {
            // Stopped threads are gathered under the lock first and removed in a second locked
            // pass, so the list is never changed while it is enumerated.
            stopped.AddRange(_threadPool.Where(thread => thread.State == System.Threading.ThreadState.Stopped));
          }

          if (stopped.Any())
          {
            _systemLog.Debug($"Cleaning up {stopped.Count} stopped temporary worker thread(s) for connection handler: {ConnectionName}");

            lock (_threadPool)
            {
              foreach (var thread in stopped)
              {
                _threadPool.Remove(thread);
              }
            }
          }
        }
      }
      catch (Exception exception)
      {
        if (exception is ThreadAbortException)
        {
          // Stop aborts this thread only after setting Stopping, so the revive check below fails
          // and the watcher is not restarted during shutdown.
          Thread.ResetAbort();
        }

        //Something weird happened, and will try and revive the thread but this should never happen.
        if (RunState == HTTPConnectionHandlerState.Started && _listener.IsListening)
        {
          _systemLog.Info($"Reviving queue watcher thread for connection handler: {ConnectionName}, due to unexpected exception", exception);
          CreateAndStartQueueWatcherThread();
        } 
      }
    }

    /// <summary>
    /// Callback of BeginGetContext: it queues one accepted context and immediately starts the next
    /// accept, forming the accept loop.
    /// </summary>
    private void QueueRequest(IAsyncResult result)
    {
      try
      {
        if (_listener.IsListening)
        {
          // The next accept is started before EndGetContext so a new connection can be accepted
          // while this one is being queued; once the listener stops, the chain ends here.
          _listener.BeginGetContext(QueueRequest, null);

          var context = _listener.EndGetContext(result);

          // Arrived with a timestamp marks the context as waiting in the queue until a worker sets
          // it to Running.
          context.State = ContextState.Arrived;
          context.LastTimeChecked = DateTime.UtcNow;

          _requestQueue.Add(context);
        }
      }
      catch (Exception exception)
      {
        // Listener exceptions, typically raised when the listener is stopped mid-accept, are
        // logged separately from other errors; none are rethrown, so this callback never crashes
        // its thread.
        if (exception is HttpListenerException)
        {
          _systemLog.Info($"Connection handler thread for connection handler: {ConnectionName}, encountered an HttpListenerException", exception);
        }
        else if (exception is ThreadAbortException)
        {
          Thread.ResetAbort();
        }
        else
        {
          _systemLog.Info($"Connection handler thread for connection handler: {ConnectionName}, encountered an unexpected exception", exception);
        }
      }
    }

    private void ShortSleepFromCreatingTempWorkerThread()
    {
      Thread.Sleep(ShortQueueWatcherSleep);
    }

    private void LongSleepFromCreatingTempWorkerThread()
    {
      Thread.Sleep(LongQueueWatcherSleep);
    }

    public void Stop()
    {
      try
      {
        // Returns early when a stop is already underway or finished, so repeated Stop calls from
        // Dispose or a failed Start do nothing.
        if (_runState == (long) HTTPConnectionHandlerState.Stopping ||
            _runState == (long) HTTPConnectionHandlerState.Stopped)
          return;


        Interlocked.Exchange(ref _runState, (long)HTTPConnectionHandlerState.Stopping);

        _systemLog.Info($"Stopping connection handler: {ConnectionName}");

        // Accepting stops first so no new contexts enter the queue while the watcher and workers
        // are shut down.
        _connectionHandlerThread.Stop();
        _queueWatcherThread.Abort();

        lock (_threadPool)
        {
          foreach (ConnectionHandlerThread thread in _threadPool)
          {
            thread.Stop();
          }
        }

        if (_listener.IsListening)
        {
          _listener.Stop();
        }
      }
      catch (Exception exception)
      {
        _systemLog.Info($"Exception when stopping connection handler: {ConnectionName}", exception);
      }
      finally
      {
        // Always ends as Stopped, even if a step above threw and the rest were skipped.
        Interlocked.Exchange(ref _runState, (long)HTTPConnectionHandlerState.Stopped);
        _systemLog.Info($"Stopped connection handler: {ConnectionName}");
      }
    }

    private bool Record { get; }
    private static string RecordFilename { get; } = @"c:\qrsresponses.txt";
    private static readonly object _recordFileLock = new object();
    public delegate void HandleRequest(IHttpListenerRequestWrapper httpRequest,IHttpListenerResponseWrapper httpResponse);

    /// <summary>
    /// Appends one block per response to the record file: request ID, UTC time, status code, one
    /// "name value" line per header, the body after a blank line when non-empty, then two blank
    /// lines; the static lock serialises writers.
    /// </summary>
    public static void RecordToFile(IHttpListenerResponseWrapper response, string body, Guid requestID)
    {
      lock (_recordFileLock)
      {
        StreamWriter files1 = File.AppendText(RecordFilename);
        files1.WriteLine(requestID);
        files1.WriteLine(DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
        files1.WriteLine(response.StatusCode);
        foreach (string key in response.Headers.AllKeys)
          files1.WriteLine(key + " " + response.Headers[key]);
        if (!string.IsNullOrEmpty(body))
        {
          files1.WriteLine();
          files1.WriteLine(body);
        }
        files1.WriteLine();
        files1.WriteLine();
        files1.Close();
      }
    }

    protected void ListenerCallback(IHttpListenerContextWrapper context)
    {
      try
      {
        // A stopped or missing listener means shutdown is underway, so the context is left
        // unanswered.
        if (_listener == null || !_listener.IsListening)
          return;

        _systemLog.Debug(() => string.Format(CultureInfo.InvariantCulture, "Handling request {0}", context.Request.RawUrl));

        Exception ex = null;

        // Only secure connections go through client-certificate checks; plain HTTP requests go
        // straight to routing with no error.
        if (context.Request.IsSecureConnection)
        {
          try
          {
            X509Certificate2 clientCertificate = context.Request.GetClientCertificate();

            // ClientCertCallback sends the response itself, so this path calls HandleResponse only
            // when extracting the certificate threw.
            ClientCertCallback(clientCertificate, context);
          }
          catch (Exception e)
          {
            ex = e;
            _systemLog.Error("Error when extracting client certificate: " + ex.Message, ex);
          }

          if (ex != null)
            HandleResponse(context, "Could not extract client certificate from request.");
        }
        else
        {
          HandleResponse(context, null);
        }
      }
      catch (Exception exception)
      {
        _systemLog.ErrorFormat("Error when handling request: {0}", exception.Message);
      }
    }

    private bool IsValidXRF(string xrf)
    {
      if (string.IsNullOrEmpty(xrf))
        return false;


      if (xrf.Length != XRF_KEY_LENGTH)
        return false;

      // Char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII, e.g.
      // "abcdEFGH12345678" passes.
      return xrf.All(x => Char.IsLetterOrDigit(x));
    }

    private static string GetHeadersForLogging(IHttpListenerRequestWrapper request)
    {
      // Only the two identity headers are logged, e.g.
      // "[X-Garvovex-User=u1],[X-Garvovex-Security=s]"; all other headers are left out.
      return string.Join(",", request.Headers.AllKeys.Where(key => key == "X-Garvovex-User" || key == "X-Garvovex-Security")
        .Select(key => "[" + key + "=" + request.Headers[key] + "]"));
    }

    private void HandleResponse(IHttpListenerContextWrapper context, string errorDescr)
    {
      try
      {
        // Disposing the context at the end of the block runs on every path, including early 403
        // and 404 responses.
        using (context)
        {
          context.Response.ProtocolVersion = HttpVersion.Version11;
          context.Response.Headers.Add(HttpResponseHeader.Date, DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture));
          context.Response.Headers.Add(HttpResponseHeader.CacheControl, "private, must-revalidate, max-age=0");
          // Expires equal to the response date, together with max-age=0, makes the response
          // already stale for caches.
          context.Response.Headers.Add(HttpResponseHeader.Expires, DateTime.UtcNow.ToString("r", CultureInfo.InvariantCulture));

          if (_trafficLog.IsDebugEnabled)
          {
            _trafficLog.DebugFormat(CultureInfo.InvariantCulture,
              "HTTPConnectionHandler.HandleResponseAsync: url={0}, method={1}, headers={2}",
              context.Request.Url.OriginalString,
              context.Request.HttpMethod,
              GetHeadersForLogging(context.Request));
          }

          // A non-null description comes from a failed client-certificate check and ends the
          // request with 403 before any routing.
          if (errorDescr != null)
          {
            context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
            context.Response.StatusDescription = errorDescr;
          }
          else
          {
            string path = context.Request.Url.PathAndQuery;

            // Longest keys are tried first so the most specific prefix wins: with keys "api" and
            // "api/v1", path "/api/v1/items?x=1" compares "/api/v1" with its first 7 characters
            // and matches. The match is a plain case-insensitive prefix, so "/apiary" would also
            // match "api".
            var key = RequestHandlers.Keys
              .OrderByDescending(s => s.Length)
              .FirstOrDefault(s =>
              {
                var candidate = EnsureLeadingChar(s, '/');
                return candidate.Equals(path.Substring(0, Math.Min(path.Length, candidate.Length)), StringComparison.OrdinalIgnoreCase);
              });

            IRequestHandler handler;

            if (!string.IsNullOrEmpty(key) && RequestHandlers.TryGetValue(key, out handler))
            {
              var queryString = context.Request.QueryString;
              var headerValues = context.Request.Headers;

              // The query parameter name is found case-insensitively, so "XrfKey=..." counts as
              // the key too; its original spelling is kept for WashXrf.
              var xrfKey = queryString.AllKeys.FirstOrDefault(name => name != null && name.Equals(XRF_KEY_NAME, StringComparison.CurrentCultureIgnoreCase));
              var xrfKeyArgumentValue = xrfKey != null ? queryString[xrfKey] : null;

              var xrfKeyHeader = String.IsNullOrEmpty(headerValues["X-Garvovex-XrfKey"]) ? string.Empty : headerValues["X-Garvovex-XrfKey"];

              // A handler needing validation requires a well-formed key in the query and the same
              // value in the X-Garvovex-XrfKey header; a missing header compares as empty and
              // fails.
              if (handler.RequireXRFValidation && !(IsValidXRF(xrfKeyArgumentValue) && (xrfKeyArgumentValue == xrfKeyHeader)))
              {
                context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                WriteResponse(context.Request, context.Response, "XSRF prevention check failed. Possible XSRF discovered.", Record);
              }
              else if (xrfKey != null)
              {
                // The key is removed from the request URL once it passes, or when the handler does
                // not require it, so handlers never see it.
                context.Request.Url = new Uri(WashXrf(xrfKey, xrfKeyArgumentValue, context.Request.Url.AbsoluteUri));
              }

              // A 403 written by the XSRF check skips the handler, so its response body is the
              // only one sent.
              if (context.Response.StatusCode != (int)HttpStatusCode.Forbidden)
              {
                try
                {
                  handler.HandleRequest(context.Request, context.Response);
                }
                catch (SecurityException)
                {
                  context.Response.StatusCode = (int)HttpStatusCode.Forbidden;
                }
                catch(Exception exception)
                {
                  _systemLog.Warn("Unanticipated exception", exception);
                  if(Debugger.IsAttached) Debugger.Break();
                  context.Response.StatusCode = (int)HttpStatusCode.InternalServerError;
                }
              }
            }
            else
            {
              // No registered prefix matched the path.
              context.Response.StatusCode = (int)HttpStatusCode.NotFound;
            }
          }

          context.Response.OutputStream.Flush();
          context.Response.OutputStream.Close();
        }
      }
      catch
      {
        // Do nothing, client frequently closes request causing exceptions
      }
    }

    private string EnsureLeadingChar(string input, char character)
    {
      // Null or empty input is returned unchanged; otherwise "api" becomes "/api" and "/api" stays
      // as is.
      return String.IsNullOrEmpty(input) || input[0] == character ? input : (character + input);
    }

    private void ClientCertCallback(X509Certificate2 clientCert, IHttpListenerContextWrapper context)
    {
      string failedDesc = null;

      try
      {
        if (clientCert == null)
        {
          failedDesc = "No client certificate supplied!";
        }

        // Checks run in order and each only if the previous passed: presence, then the
        // certificate's Client type extension, then the chain.
        if ((failedDesc == null) && (new DotNetCert(clientCert).GetGarvovexExtensionValue() != CertType.Client))
        {
          failedDesc = "Client certificate invalid!";
        }

        if (failedDesc == null)
        {
          IX509ChainWrapper chain = _chainProvider();
          // Revocation is not checked; the chain must build with no status entries and must
          // contain the configured root certificate.
          chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
          chain.Build(clientCert);

          if (chain.ChainStatus.Length != 0 || !chain.Contains(_certSetup.RootContainer.Certificate.MicrosoftCertificate))
          {
            failedDesc = "Client certificate invalid!";
          }
        }
      }
      catch (Exception ex)
      {
        _systemLog.ErrorFormat("Client certificate error: {0}", ex.Message);
        // Any exception during validation becomes a generic failure, so the request still gets a
        // 403 instead of being dropped.
        failedDesc = "Error when trying to retrieve client certificate.";
      }

      // Runs on every path, with null meaning the certificate was accepted and the request is
      // routed normally.
      HandleResponse(context, failedDesc);
    }

    private static string WashXrf(string xrfKeyArgumentName, string xrfKeyArgumentValue, string url)
    {
      return url.Replace(xrfKeyArgumentName + "=" + xrfKeyArgumentValue, "")
        .Replace("&&", "&")
        .Replace("?&", "?")
        .TrimEnd(new char[] { '&', '?' });
    }

    /// <summary>
    /// Both streams are created with leaveOpen true, so disposing them flushes compressed data but
    /// leaves OutputStream open for HandleResponse to flush and close.
    /// </summary>
    private static readonly Dictionary<string, GetCompressionStream> _supportedContentEncodings =
      new Dictionary<string, GetCompressionStream>
      {
          {"gzip", contentStream => new GZipStream(contentStream, CompressionMode.Compress, true)},
          {"deflate", contentStream => new DeflateStream(contentStream, CompressionMode.Compress, true)}
      };

    private delegate Stream GetCompressionStream(Stream contentStream);

    public static void WriteResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse,
      string response, bool recordToFile)
    {
      // Without a content type the text is HTML-encoded and sent as text/html; a handler that sets
      // its own type sends the text as is.
      if (String.IsNullOrEmpty(httpResponse.ContentType))
      {
        response = HttpUtility.HtmlEncode(response);
        httpResponse.Headers["Content-Type"] = "text/html";
      }

      var contentEncodings = GetHeaderValuesByQualityFactor(httpRequest.Headers, "Accept-Encoding");
      var encoding = Encoding.UTF8;

      // A UTF-8 charset is appended only for non-empty bodies whose Content-Type has no parameters
      // yet, e.g. "text/html" becomes "text/html; charset=utf-8".
      if ((response.Length > 0)
        && httpResponse.Headers.AllKeys.Contains("Content-Type")
        && !(httpResponse.Headers[HttpResponseHeader.ContentType].Contains(";")))
      {
        httpResponse.Headers[HttpResponseHeader.ContentType] += "; charset=" + encoding.WebName;
      }

      var stringToBytes = encoding.GetBytes(response);
      // The first supported encoding in the client's preference order wins; with none supported
      // the bytes are written uncompressed.
      var encodingToUse = contentEncodings.FirstOrDefault(contentEncoding =>
      {
        return _supportedContentEncodings.Keys.Any(x => x.Equals(contentEncoding, StringComparison.CurrentCultureIgnoreCase));
      });

      if (encodingToUse != null)
      {
        httpResponse.Headers.Add(HttpResponseHeader.ContentEncoding, encodingToUse);

        using (var stream = _supportedContentEncodings[encodingToUse](httpResponse.OutputStream))
        {
          stream.Write(stringToBytes, 0, stringToBytes.Length);
        }
      }
      else
      {
        httpResponse.OutputStream.Write(stringToBytes, 0, stringToBytes.Length);
      }

      if (recordToFile)
        RecordToFile(httpResponse, response, httpRequest.RequestID);
    }

    public static void WriteResponse(IHttpListenerRequestWrapper httpRequest, IHttpListenerResponseWrapper httpResponse,
      Stream stream, bool recordToFile)
    {
      if (httpRequest == null)
      {
        throw new ArgumentNullException("httpRequest");
      }

      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      // Only file and memory streams are accepted; any other stream type is rejected with
      // ArgumentException before anything is written.
      if ((!(stream is FileStream)) && (!(stream is MemoryStream)))
      {
        throw new ArgumentException("Invalid argument", "stream");
      }

      // CopyTo starts at the stream's current position, so callers must rewind a filled
      // MemoryStream first.
      stream.CopyTo(httpResponse.OutputStream, 8192);

      if (recordToFile)
      {
        RecordToFile(httpResponse, "<stream response>", httpRequest.RequestID);
      }
    }

    public static string GetPreferredLanguage(NameValueCollection httpRequestHeaders)
    {
      // Returns the highest-ranked language tag, or null when the header is absent or yields no
      // tags.
      return GetHeaderValuesByQualityFactor(httpRequestHeaders, "Accept-Language").FirstOrDefault();
    }

    public static List<string> GetHeaderValuesByQualityFactor(NameValueCollection httpRequestHeaders, string headerName)
    {
      List<string> headerValues = new List<string>();

      if (httpRequestHeaders.AllKeys.Contains(headerName))
      {
        headerValues.Clear();
        // Each comma-separated entry is split on ';' and spaces; the first token is the value, and
        // a "q=" token or the default "q=1" sets its rank. Ranks are compared as strings, so
        // "gzip;q=0.5, deflate" orders deflate ("q=1") before gzip ("q=0.5"), and equal ranks keep
        // header order.
        headerValues
          .AddRange(httpRequestHeaders[headerName]
            .Split(',')
            .Select(headerValue => headerValue.Split("; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            .Where(headerValueSplit => headerValueSplit.Length >= 1 && !String.IsNullOrEmpty(headerValueSplit[0]))
            .Select(headerValueSplit => new { Value = headerValueSplit[0], QualityFactor = headerValueSplit.Skip(1).FirstOrDefault(x => x.StartsWith("q=", StringComparison.CurrentCultureIgnoreCase)) ?? "q=1" })
            .OrderByDescending(x => x.QualityFactor)
            .Select(x => x.Value));
      }

      return headerValues;
    }
  }
}
