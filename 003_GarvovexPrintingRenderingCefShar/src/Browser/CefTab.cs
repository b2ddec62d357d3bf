/*
 * Wraps one off-screen Chromium browser that has its own request context. The constructor creates
 * the browser synchronously, then Initialize loads about:blank to derive Resolution from the
 * device pixel ratio and the zoom. Browser events are re-raised with the tab as sender, and the
 * tab exposes blocking and task-based helpers for loading, zooming, JavaScript and resource
 * handlers. OnPageLoaded listens on the private FrameLoadEnd event, so it must be called before
 * the load it waits for starts. Close stops the queue worker by WorkerId, and Dispose detaches
 * events and releases the browser and its context.
 */
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using CefSharp;
using CefSharp.OffScreen;
using log4net;
using Newtonsoft.Json;
using Garvovex.Printing.Rendering.CefSharp.CefSharpEx;
using Garvovex.Printing.Rendering.CefSharp.Utils;
using Garvovex.Printing.Rendering.CefSharp.Util;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
  public class CefTab : IDisposable
  {
    private const string ConsoleWebContentIdTemplate = "WebContentId: {0}";
    private static readonly Size DefaultDPI;

    /// <summary>
    /// Reads the screen DPI once for all tabs; if reading DpiX or DpiY throws, 96x96 is used
    /// instead.
    /// </summary>
    static CefTab()
    {
      using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
      {
        try
        {
          DefaultDPI = new Size((int) Math.Round(graphics.DpiX), (int) Math.Round(graphics.DpiY));
        }
        catch
        {
          DefaultDPI = new Size(96, 96);
        }
      }
    }

    private readonly object _disposeLock = new object();
    private readonly ChromiumWebBrowserEx _browser;

    private readonly CefRequestWorkerQueue _cefRequestWorkerQueue;
    private readonly int _id;
    private readonly Action<CefTab> _initializeResources;
    private readonly RequestContext _requestContext;
    private readonly RequestCounter _requestCounter;


    /// <summary>
    /// Objects bound into JavaScript, keyed by name; used to reject duplicate names and to look the
    /// objects up later.
    /// </summary>
    private readonly ConcurrentDictionary<string, object> _registeredJsObjects =
      new ConcurrentDictionary<string, object>();

    public readonly Guid WorkerId;
    private bool _disposed;

    /// <summary>
    /// Counts Close calls so that only the first one stops the worker.
    /// </summary>
    private int _trashedTimes;
    /// <summary>
    /// devicePixelRatio divided by the zoom scale, measured in Initialize; Resolution is derived
    /// from it.
    /// </summary>
    private double _zoomCorrectionFactor;
    /// <summary>
    /// Last zoom level applied by SetZoomLevel; LoadUrl reapplies it on main-frame loads when it is
    /// not about zero.
    /// </summary>
    private double _zoomLevel;
    /// <summary>
    /// Shared by every instance; Interlocked.Increment gives each tab a distinct Id, starting at 1.
    /// </summary>
    private static int _tabId;

    public CefTab(CefRequestWorkerQueue requestWorkerQueue, Action<CefTab> initializeResources, Guid workerId,
      ICefSharpLoggerFactory logFactory)
    {
      Log = logFactory.GetLog(typeof(CefTab));
      _initializeResources = initializeResources;

      WorkerId = workerId;
      if (requestWorkerQueue == null)
        throw new ArgumentNullException("requestWorkerQueue");

      _id = Interlocked.Increment(ref _tabId);
      _cefRequestWorkerQueue = requestWorkerQueue;

      var bs = new BrowserSettings
      {
        ApplicationCache = CefState.Enabled,
        Databases = CefState.Enabled,
        JavascriptCloseWindows = CefState.Disabled,
        LocalStorage = CefState.Enabled,
        WebGl = CefState.Enabled,
        WebSecurity = CefState.Disabled
      };

      var requestContextSettings = new RequestContextSettings
      {
        PersistSessionCookies = false,
        CachePath = null
      };

      // The request context has no cache path and does not persist session cookies.
      _requestContext = new RequestContext(requestContextSettings);
      _requestCounter = new RequestCounter();
      _browser = new ChromiumWebBrowserEx(bs, _requestContext, logFactory, _requestCounter);

      try
      {
        // The event is set by a one-shot handler that also unsubscribes itself when
        // BrowserInitialized fires.
        using (var initialized = new ManualResetEventSlim(false))
        {
          EventHandler onInitialized = null;
          onInitialized =
            (s, args) =>
            {
              _browser.BrowserInitialized -= onInitialized;
              initialized.Set();
            };
          _browser.BrowserInitialized += onInitialized;

          try
          {
            // Proxies are attached before the browser is created so that its first events are not
            // missed.
            _browser.ConsoleMessage += ProxyConsoleMessage;


            _browser.FilterScreenshot += ProxyFilterScreenshot;
            _browser.FrameLoadEnd += ProxyFrameLoadEnd;
            _browser.NewScreenshotEx += ProxyNewScreenshotEx;

            // The caller's resource setup runs before CreateBrowser.
            if (_initializeResources != null)
              _initializeResources(this);

            _browser.CreateBrowser();

            // Waits at most 10 seconds; a timeout is not an error here, the IsBrowserInitialized
            // check below decides.
            initialized.Wait(10000);
          }
          finally
          {
            _browser.BrowserInitialized -= onInitialized;
          }

          if (_browser.IsBrowserInitialized == false)
            throw new Exception("CefRenderBrowser failed to initialize");

          Initialize();
        }
      }
      catch
      {
        // Any failure, including the initialization timeout, releases the browser and request
        // context before rethrowing.
        Dispose();
        throw;
      }
    }

    public ILog Log { get; set; }
    public RequestContext RequestContext => _requestContext;

    public int Id => _id;

    /// <summary>
    ///   Resolution of the current display device
    /// </summary>
    public Size Resolution { get; private set; }


    /// <summary>
    ///   The dots per inch of the current display device
    /// </summary>
    public int DPI => Resolution.IsEmpty ? Math.Min(DefaultDPI.Height, DefaultDPI.Width) : Math.Min(Resolution.Height,
      Resolution.Width);


    public Size Size
    {
      // Each dimension is clamped to at least 8 pixels, e.g. 0x500 becomes 8x500.
      set { _browser.Size = new Size(Math.Max(value.Width, 8), Math.Max(value.Height, 8)); }
      get { return _browser.Size; }
    }

    /// <summary>
    ///   Gets the zoom level of the page. The zoom level is
    ///   exponential scale. 0.0 means 100% natural size, and a level's scale factor is 1.2^level.
    ///   For example, a document that has a level of n, has a scale factor 1.2^n in regards to its natural size.
    /// </summary>
    /// <returns>The zoom level.</returns>
    public double GetZoomLevel()
    {
      // Blocks the calling thread until the browser returns the zoom level.
      return _browser.GetZoomLevelAsync().Result;
    }


    /// <summary>
    ///   Sets the zoom level of the page. The zoom level is
    ///   exponential scale. 0.0 means 100% natural size, and a level's scale factor is 1.2^level.
    ///   For example, a document that has a level of n, has a scale factor 1.2^n in regards to its natural size.
    /// </summary>
    /// <param name="zoomLevel"></param>
    public bool SetZoomLevel(double zoomLevel)
    {
      // Reads the current level first so that the browser is only touched when the new level
      // actually differs.
      var task = _browser.GetZoomLevelAsync();
      task.ContinueWith(async previous =>
      {
        if (previous.Status == TaskStatus.RanToCompletion)
        {
          if (!DoubleHelper.AlmostEquals(previous.Result, zoomLevel))
          {
            _zoomLevel = zoomLevel;
            _browser.SetZoomLevel(zoomLevel);
          }
        }
        else
          throw new InvalidOperationException(
            "Unexpected failure of calling CEF->GetZoomLevelAsync", previous.Exception);
      }, TaskContinuationOptions.ExecuteSynchronously);

      // Blocks until the zoom level has been read; the method returns true on every path that does
      // not throw.
      task.Wait();

      return true;
    }

    public bool IsLoading => _browser.IsLoading;

    public string Address => _browser.Address;

    public bool StandardScreenshotEnabled
    {
      get { return _browser.StandardScreenshotEnabled; }
      set { _browser.StandardScreenshotEnabled = value; }
    }

    public IRequestHandler RequestHandler
    {
      get { return _browser.RequestHandler; }
      set { _browser.RequestHandler = value; }
    }

    public void Dispose()
    {
      if (_browser == null)
        return;

      // Only the first caller gets past the flag, so repeated or concurrent Dispose calls return
      // without doing anything.
      lock (_disposeLock)
      {
        if (_disposed)
          return;
        _disposed = true;
      }

      _browser.ConsoleMessage -= ProxyConsoleMessage;

      _browser.FrameLoadEnd -= ProxyFrameLoadEnd;
      _browser.FilterScreenshot -= ProxyFilterScreenshot;
      _browser.NewScreenshotEx -= ProxyNewScreenshotEx;

      _browser.RequestHandler = null;

      // The browser is disposed before the request context it was created with.
      _browser.Dispose();
      _requestContext.CloseAllConnections();
      _requestContext.Dispose();
    }

    private event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;

    public event EventHandler<FilterScreenshotEventArgs> FilterScreenshot;

    public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;

    public event EventHandler<NewScreenshotExEventArgs> NewScreenshotEx;


    internal void ResetRequestCounter()
    {
      _requestCounter.ResetRequestCounter();
    }


    public int LoadingResourceCount()
    {
      return _requestCounter.Count();
    }


    private void ProxyConsoleMessage(object sender, ConsoleMessageEventArgs e)
    {
      // Copying the delegate to a local keeps the null check and the call consistent if a handler
      // unsubscribes in between.
      var evt = ConsoleMessage;
      if (evt != null)
        evt(this, e);
    }

    private void ProxyFrameLoadEnd(object sender, FrameLoadEndEventArgs e)
    {
      var evt = FrameLoadEnd;
      if (evt != null)
        evt(this, e);
    }

    public void ProxyFilterScreenshot(object sender, FilterScreenshotEventArgs e)
    {
      var evt = FilterScreenshot;
      if (evt != null)
        evt(this, e);

      // Subscribers decide acceptance through e.Accept; only rejected frames are logged.
      if (e.Accept)
        return;

      Log.DebugFormat("screenshot frame with id {0} rejected", e.FrameId);
    }

    private void ProxyNewScreenshotEx(object sender, NewScreenshotExEventArgs e)
    {
      var evt = NewScreenshotEx;
      if (evt != null)
        evt(this, e);
    }

    ~CefTab()
    {
    }

    private void Initialize()
    {
      // Set the initial stub view size to be the default DPI
      Stop(false);
      Size = DefaultDPI;
      // But wait until the page is loaded to get the real java script value as the zoom applies with the FIRST measurement.
      Stop(true);

      // wait for it to load to get the device pixel ratio
      var retrieveDevicePixelRatioTask = OnPageLoaded(() => EvaluateJavaScriptAsync<double>("window.devicePixelRatio"));

      // Goto blank
      LoadUrl("about:blank");

      // Setup the resolution
      var devicePixleRatio = retrieveDevicePixelRatioTask.Result;
      // The zoom scale is 1.2^level, so the measured ratio is divided by it. For example, a ratio
      // of 1.25 at level 0 gives a factor of 1.25 and a Resolution of 120x120, and a ratio of 1.2
      // at level 1 gives a factor of 1.0 and 96x96.
      var zoomScale = Math.Pow(1.2, _browser.GetZoomLevelAsync().Result);
      _zoomCorrectionFactor = devicePixleRatio / zoomScale;
      Stop(false);

      int resolution = (int) (96 * _zoomCorrectionFactor);
      Resolution = new Size(resolution, resolution);
    }

    public static Task LoadPageAsync(IWebBrowser browser, string address = null)
    {
      var tcs = new TaskCompletionSource<bool>();
      EventHandler<LoadingStateChangedEventArgs> handler = null;
      // Completes on the first LoadingStateChanged that reports loading has finished, then
      // detaches itself.
      handler = (sender, args) =>
      {
        //Wait for while page to finish loading not just the first frame
        if (!args.IsLoading)
        {
          browser.LoadingStateChanged -= handler;
          tcs.TrySetResult(true);
        }
      };

      // Subscribing before Load ensures that a load which finishes quickly is still observed. With
      // a null or empty address, the task simply waits for the current load to end.
      browser.LoadingStateChanged += handler;

      if (!string.IsNullOrEmpty(address))
        browser.Load(address);

      return tcs.Task;
    }


    public void LoadUrl(string url)
    {
      var loadTask = LoadPageAsync(_browser, url);
      // A non-default zoom is reapplied whenever the main frame starts loading, because a new page
      // can come up at a different level.
      if (!DoubleHelper.AlmostEquals(_zoomLevel, 0))
      {
        _browser.FrameLoadStart += (s, args) =>
        {
          var b = (ChromiumWebBrowser)s;
          if (args.Frame.IsMain)
          {
            b.SetZoomLevel(_zoomLevel);
          }
        };
      }


      // Blocks until the page, not just the first frame, has finished loading.
      loadTask.Wait();
    }

    public void Stop(bool waitForStop = true)
    {
      _browser.Stop();
      // Busy-waits with Thread.Yield until the browser reports that it is no longer loading.
      if (waitForStop)
        while (_browser.IsLoading)
          Thread.Yield();
    }


    public void RegisterJsObject(string name, object objectToBind)
    {
      if (name == null)
        throw new ArgumentNullException("name");

      if (objectToBind == null)
        throw new ArgumentNullException("objectToBind");

      // The null check comes first so that a null name throws ArgumentNullException and an empty
      // name throws ArgumentException.
      if (string.IsNullOrEmpty(name))
        throw new ArgumentException("name");

      // The name is recorded before it is bound in the browser, so a duplicate throws without
      // binding anything.
      if (_registeredJsObjects.TryAdd(name, objectToBind) == false)
        throw new DuplicateNameException();

      _browser.RegisterJsObject(name, objectToBind);
    }

    public T GetJsObject<T>(string name)
    {
      // An unknown name throws KeyNotFoundException from the indexer, and a wrong type throws
      // InvalidCastException from the cast.
      return (T)_registeredJsObjects[name];
    }

    public object GetJsObject(Type type, string name)
    {
      var obj = _registeredJsObjects[name];
      if (!type.IsInstanceOfType(obj))
        throw new InvalidCastException();

      return obj;
    }

    public void Close()
    {
      // The counter makes Close idempotent: the second and later calls return at once.
      if (Interlocked.Increment(ref _trashedTimes) > 1)
        return;

      _cefRequestWorkerQueue.StopWorkerById(WorkerId);
    }

    public Task<T> OnPageLoaded<T>(Func<Task<T>> code, CancellationToken? cancellationToken = null)
    {
      // Runs the async code on the event thread and then unwraps the nested task. Waiting on the
      // inner task happens inside the continuation, not in the event handler.
      return OnPageLoaded(_ => code(), true, cancellationToken).ContinueWith(t => t.Result.Result);
    }

    public async Task<T> OnPageLoaded<T>(Func<CancellationToken, T> code, bool blocking = false,
      CancellationToken? cancellationToken = null)
    {
      // code receives the caller's token, while the linked source only cancels the wait for the
      // main-frame load.
      var externalToken = cancellationToken ?? CancellationToken.None;
      using (var cs = CancellationTokenSource.CreateLinkedTokenSource(externalToken))
      {
        var ct = cs.Token;
        var resultcs = new TaskCompletionSource<T>();

        EventHandler<FrameLoadEndEventArgs> onPageLoadedHandler
          = null;

        onPageLoadedHandler = (s, args) =>
        {
          try
          {
            ct.ThrowIfCancellationRequested();

            // Returning here skips the unsubscribe below, so the handler stays attached until the
            // main frame finishes loading.
            if (args.Frame.IsMain == false) return;

            // In blocking mode code runs on the event's thread; otherwise it runs on the thread
            // pool, and its cancellation or exception is forwarded into the result task.
            if (blocking)
              resultcs.TrySetResult(code(externalToken));
            else
              Task.Run(() =>
              {
                try
                {
                  resultcs.TrySetResult(code(externalToken));
                }
                catch (OperationCanceledException)
                {
                  resultcs.TrySetCanceled();
                }
                catch (Exception e)
                {
                  resultcs.TrySetException(e);
                }
              }, ct);
          }
          catch (OperationCanceledException)
          {
            resultcs.TrySetCanceled();
          }
          catch (Exception e)
          {
            resultcs.TrySetException(e);
          }

          FrameLoadEnd -= onPageLoadedHandler;
        };

        FrameLoadEnd += onPageLoadedHandler;

        // Cancelling before the main frame loads ends the wait as cancelled and detaches the
        // handler.
        ct.Register(() =>
        {
          resultcs.TrySetCanceled();
          FrameLoadEnd -= onPageLoadedHandler;
        });

        try
        {
          return await resultcs.Task;
        }
        finally
        {
          // Ensures that the handler is removed on every exit path, including an exception from
          // the awaited task.
          FrameLoadEnd -= onPageLoadedHandler;
        }
      }
    }


    public void RegisterHandler(string url, ResourceHandler handler)
    {
      _browser.RequestHandlerEx.RegisterHandler(url, handler);
    }

    public void RegisterPathHandler(string url, string path)
    {
      _browser.RequestHandlerEx.RegisterPath(url, path);
    }

    public void RegisterHandlerByLambda(string urlPrefix, Func<string, Stream> lambda)
    {
      _browser.RequestHandlerEx.RegisterLambda(urlPrefix, lambda);
    }

    public void ExecuteJavaScript(string javascriptCode)
    {
      // Queues the script without waiting for it or returning a result.
      _browser.ExecuteScriptAsync(javascriptCode);
    }

    public object EvaluateJavaScript(string javaScriptCode, CancellationToken? cancellationToken = null)
    {
      // Throws at once if the token is already cancelled; otherwise the wait below stops early if
      // the token is cancelled while waiting.
      cancellationToken?.ThrowIfCancellationRequested();

      var task = _browser.EvaluateScriptAsync(javaScriptCode);
      task.Wait(cancellationToken ?? CancellationToken.None);
      return task.Result;
    }


    public void InvalidateCurrentView()
    {
      if (_browser == null)
        return;

      // Asks the browser host to repaint the main view.
      _browser.GetBrowser().GetHost().Invalidate(PaintElementType.View);
    }

    public T EvaluateJavaScript<T>(string javaScriptCode, CancellationToken? cancellationToken = null)
    {
      // Blocks until the conversion finishes; failures surface wrapped in an AggregateException.
      return EvaluateJavaScriptAsync<T>(javaScriptCode, cancellationToken).Result;
    }

    public Task<T> EvaluateJavaScriptAsync<T>(string javaScriptCode, CancellationToken? cancellationToken = null)
    {
      // set "script url" to about blank so localhost content is not regarded as different origin 

      cancellationToken?.ThrowIfCancellationRequested();

      var task = _browser.GetMainFrame().EvaluateScriptAsync(javaScriptCode, "about:blank");
      return task.ContinueWith(t =>
      {
        // Reading t.Result rethrows any failure of the evaluation itself.
        JavascriptResponse response = t.Result;


        // A script error yields default(T) instead of an exception.
        if (!response.Success) return default(T);

        // Return string directly as json when it's wanted by the caller. Otherwise JSON.parse would fail.
        object rawResult = response.Result;
        var result = rawResult as string;
        if (result == null)
        {
          // Non-string values such as numbers or objects are converted with As<T>.
          return rawResult.As<T>();
        }

        // String results are parsed as JSON, e.g. a script returning the string "[1,2]" with T as
        // int[] yields {1, 2}.
        return JsonConvert.DeserializeObject<T>(result);
      }, cancellationToken ?? CancellationToken.None);
    }
  }
}
