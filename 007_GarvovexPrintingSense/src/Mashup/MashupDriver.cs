/*
 * Drives a browser page that hosts the printing mashup, so that an app object or an offline
 * snapshot can be rendered to image bytes. ConfigureBrowser stores the browser that the later
 * members use. InitializePageResources waits for Start and, in server mode, routes the page's
 * content, repository and capability requests to ExportStorage. InitializePageRendering loads the
 * mashup page and waits for its callback object. Render and RenderOfflineSnapshot only build a
 * JavaScript call for GenericRender, which resizes the page, runs the call and then toggles hide
 * and show until captured frames settle; frames are recognised by four coloured marker corners
 * that IsInitializationFrame checks.
 */
using log4net;
using System;
using System.Diagnostics;
using System.Dynamic;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Garvovex.Printing.Rendering;
using Garvovex.Printing.Sense.ImageUtils;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Runtime.ExceptionServices;
using System.Collections.Specialized;
using System.Web;
using System.Linq;
using System.Collections.Generic;
using Exception = System.Exception;
using Size = System.Drawing.Size;

namespace Garvovex.Printing.Sense.Mashup
{    
    /// <summary>
    /// Derives from MarshalByRefObject, so callers in another AppDomain reach an instance through a
    /// proxy rather than a copy.
    /// </summary>
    public class MashupDriver : MarshalByRefObject, IRenderBrowserDriver
    {        
        /// <summary>
        /// The page name is appended under the /resources/ prefix, which InitializePageResources
        /// maps to the local client folder; InitializePageRendering loads this page.
        /// </summary>
        private const string MashupPageName = "printing-snapshot.html";

        /// <summary>
        /// InitializePageRendering polls this until it returns true; it reads the qlikprinting
        /// global, the same name under which the callback object is registered.
        /// </summary>
        private const string CheckGarvovexPrintingJsCode = @"(function(){ return qlikprinting ? true: false; })()";
        /// <summary>
        /// Render fills the placeholders with JSON-serialized values, so each argument arrives in
        /// JavaScript as a quoted string literal or as null.
        /// </summary>
        private const string RenderJsCode = @"garvovexPrintingService.render({0}, {1}, {2}, {3})";
        /// <summary>
        /// The first placeholder takes the snapshot data serialized as a JSON string, and the
        /// second a camel-cased config object; RenderOfflineSnapshot builds both.
        /// </summary>
        private const string RenderSnapshotJsCode = @"garvovexPrintingService.renderSnapshot({0},{1})";
        /// <summary>
        /// GenericRender runs clear before a resize, brackets the output-size change with
        /// beginResize and endResize, and alternates show and hide to make the page emit new
        /// frames.
        /// </summary>
        private const string ClearJsCode = @"garvovexPrintingService.clear()";        
        /// <summary>
        /// The order differs between the two phases of GenericRender: the resize loop sends show
        /// then hide, and the verify loop sends hide then show.
        /// </summary>
        private const string ShowJsCode = @"garvovexPrintingService.show();";
        private const string HideJsCode = @"garvovexPrintingService.hide();";
        private const string SnapshotTakenJsCode = @"garvovexPrintingService.snapshotTaken();";
        private const string BeginResizeJsCode = @"garvovexPrintingService.beginResize();";
        private const string EndResizeJsCode = @"garvovexPrintingService.endResize();";

        // Don't know why the browser didn't receive response from PrintingRepository(QRS) after 10 secs.
        public const int DownloadTimeoutMsec = 20000; 
        
        /// <summary>
        /// A per-instance identifier used in every log line and sent to the page as the driverid
        /// query value in 32-digit hex form.
        /// </summary>
        private readonly Guid _id = System.Guid.NewGuid();
        /// <summary>
        /// A static counter shared by all instances in the AppDomain; Interlocked.Increment in
        /// GenericRender gives each render call a distinct number for log correlation.
        /// </summary>
        private static int _renderId = 0;

        /// <summary>
        /// ConfigureBrowser sets this. MaxRenderedPixelsPerTab and GenericRender dereference it, so
        /// both need ConfigureBrowser to have run.
        /// </summary>
        private IRenderBrowser _renderBrowser = null;
        /// <summary>
        /// GenericRender writes this on every render and DownloadStream reads it when the page
        /// requests a resource, so downloads use the context of the most recent render on this
        /// instance.
        /// </summary>
        private CallContextProxy _callContextProxy = null;
        /// <summary>
        /// Start sets this event; InitializePageResources waits on it for up to ten seconds before
        /// registering anything.
        /// </summary>
        private readonly ManualResetEventSlim _initializeEvent = new ManualResetEventSlim(false);

        /// <summary>
        /// These are the exact ARGB values of the marker corners. Color.FromArgb with three
        /// components gives alpha 255, so a pixel must be fully opaque to match.
        /// </summary>
        private static readonly int BlkColor = Color.FromArgb(0, 0, 0).ToArgb();
        private static readonly int RedColor = Color.FromArgb(255, 0, 0).ToArgb();
        private static readonly int GrnColor = Color.FromArgb(0, 255, 0).ToArgb();
        private static readonly int BlueColor = Color.FromArgb(0, 0, 255).ToArgb();

        public static readonly ILog Log = LogManager.GetLogger(typeof(MashupDriver));
        
        /// <summary>
        /// The number of milliseconds InitializePageRendering waits for the mashup to report ready;
        /// ConfigureBrowser sets it to DownloadTimeoutMsec, which is 20000.
        /// </summary>
        public int HtmlPageLoadTimeOutMsec { get; set; }
        public string WsPath { get; set; }
        public Uri ServerHost { get; set; }

        /// <summary>
        /// Both accessors forward to the browser, so reading or writing this before
        /// ConfigureBrowser has assigned _renderBrowser throws NullReferenceException.
        /// </summary>
        public long MaxRenderedPixelsPerTab
        {
            get { return _renderBrowser.MaxRenderedPixelsPerTab; }
            set { _renderBrowser.MaxRenderedPixelsPerTab = value; }
        }

        public string SenseVersion { get; set; }

        /// <summary>
        /// When false, InitializePageResources registers only the callback object and no URL
        /// handlers.
        /// </summary>
        public bool IsServer { get; set; }

        public RepositoryProxy ExportStorage { get; set; }

        /// <summary>
        /// The number of consecutive equal captured frames, counting the first, that lets
        /// GenericRender take the final frame; a value of 1 or less accepts the first capture.
        /// </summary>
        public int SnapshotEqualityThreshold { get; set; }

        /// <summary>
        /// A cap on captured frames per render; once snapshotCounter reaches it, the current frame
        /// is taken even if frames keep changing.
        /// </summary>
        public int SnapshotMaxCount { get; set; }

        /// <summary>
        /// Each of the two phases in GenericRender gets its own timer of this many milliseconds,
        /// linked with the browser's cancellation token.
        /// </summary>
        public int RenderJsTimeoutMsec { get; set; }
        
        /// <summary>
        /// Must run before any member that touches the browser. It also turns off
        /// ResetDpiAndZoomOnEachRequest on the browser, and sets the page-load wait.
        /// </summary>
        void IRenderBrowserDriver.ConfigureBrowser(IRenderBrowser browser)
        {
            _renderBrowser = browser;
            _renderBrowser.ResetDpiAndZoomOnEachRequest = false;
            // 10 * 1000000 gives 10,000,000 pixels, for example a 4000 x 2500 page.
            MaxRenderedPixelsPerTab = 10 * 1000000; // 10 megapixels, safe limit and avoid crash
            Log.InfoFormat("set MaxRenderedPixelsPerTab to {0}", MaxRenderedPixelsPerTab);
            HtmlPageLoadTimeOutMsec = DownloadTimeoutMsec;
        }

        /// <summary>
        /// Turns an absolute page URL into a path relative to ServerHost and fetches it with the
        /// given downloader. The base drops ServerHost's query, so the prefix length counts only
        /// scheme, host, port and path. A failure in the downloader is rethrown as
        /// InvalidOperationException carrying the driver id and the relative path, with the
        /// original exception as the inner exception.
        /// </summary>
        private Stream DownloadResource(string url, Func<string, int, Stream> downloader)
        {
            Stream stream = null;

            var remoteHostBaseUri = new UriBuilder(ServerHost) { Query = "" };

            try
            {

                Uri uri;
                if (Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out uri))
                {
                    // Removing xrfkey to prevent issue
                    var uriBuilder = new UriBuilder(uri);
                    // Other parameters are kept, and Remove does nothing when the key is absent.
                    NameValueCollection query = HttpUtility.ParseQueryString(uriBuilder.Query);
                    query.Remove("Xrfkey");
                    uriBuilder.Query = query.ToString();
                    url = uriBuilder.Uri.ToString();
                }

                stream = downloader(url.Substring(remoteHostBaseUri.Uri.AbsoluteUri.Length), DownloadTimeoutMsec);
                Log.DebugFormat("driver {0}, downloaded resource from {1}", _id, url.Substring(remoteHostBaseUri.Uri.AbsoluteUri.Length));
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("driver {0}, error downloading {1}: {2}", _id, url.Substring(remoteHostBaseUri.Uri.AbsoluteUri.Length), ex.Message), ex);
            }
            return stream;
        }

		/// <summary>
		/// Downloads through ExportStorage using the call context stored by the latest
		/// GenericRender call; it serves the content, app content, extension and repository
		/// prefixes.
		/// </summary>
		private Stream DownloadStream(string url)
        {
            return DownloadResource(url, (resourceUrl, timeoutMsec) => ExportStorage.DownloadStream(_callContextProxy, resourceUrl, timeoutMsec));
        }

        /// <summary>
        /// Uses the same path handling but fetches with ExportStorage.DownloadStreamFromBroker,
        /// which takes no call context; it serves the capability and feature URLs.
        /// </summary>
        private Stream DownloadStreamFromBroker(string url)
        {
            return DownloadResource(url, ExportStorage.DownloadStreamFromBroker);
        }

        /// <summary>
        /// The callback object is registered whether or not IsServer is set. The URL handlers and
        /// the local resources folder are registered only in server mode.
        /// </summary>
        void IRenderBrowserDriver.InitializePageResources(IRenderBrowserResourceContext page)
        {
            // If Start has not been called, Wait returns false after 10000 ms and registration
            // goes on anyway, so Start can only delay this method.
            _initializeEvent.Wait(10000);
            page.RegisterJavaScriptObject<JavaScriptCallBackObject>("qlikprinting");

            var remoteHostBaseUri = new UriBuilder(ServerHost) { Query = "" };

            if (IsServer)
            {
                if (ExportStorage == null)
                {
                    // This check comes before any handler is registered, because every download
                    // lambda below calls into ExportStorage.
                    throw new NullReferenceException("ExportStorage can not be null");
                }

                // Each prefix is the base plus a path. DownloadStream receives the URL passed to
                // the handler, and DownloadResource reduces it to a path relative to the base.
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/content/").AbsoluteUri, (url) => DownloadStream(url));
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/appcontent/").AbsoluteUri, (url) => DownloadStream(url));
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/extensions/").AbsoluteUri, (url) => DownloadStream(url));

                // QRS requests
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/qrs/").AbsoluteUri, (url) => DownloadStream(url));

                // Get basic capabilities
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/api/capability/").AbsoluteUri, (url) => DownloadStreamFromBroker(url));

                // Get feature flags
                page.RegisterHandlerByLambda(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/api/v0/features").AbsoluteUri, (url) => DownloadStreamFromBroker(url));
                
                var processFileName = Process.GetCurrentProcess().MainModule.FileName;
                // When WsPath is empty, the client folder is Client beside the executable's parent
                // folder; for example, an executable in C:\App\bin gives C:\App\Client.
                var clientPath = !string.IsNullOrEmpty(WsPath)
                                      ? WsPath
                                      : Path.GetFullPath(Path.Combine(Path.Combine(Path.GetDirectoryName(processFileName), ".."), "Client"));
                
                // if binaries are copied to the correct folder
                if (Directory.Exists(clientPath))
                {
                    Log.Debug($"DRIVER:{_id}, mashup client resource registration, found local path {clientPath}");
                    // The trailing separator pairs the folder with the /resources/ prefix, which
                    // also ends in a slash.
                    clientPath = clientPath + Path.DirectorySeparatorChar;
                    page.RegisterUrlResponseFileOrDirectory(ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, "/resources/"), clientPath);
                }
                else
                {
                    // When the folder is missing, only an error is logged and no /resources/
                    // mapping is registered.
                    Log.Error($"DRIVER:{_id}, mashup client resource registration, could not find local path {clientPath}");
                }
            }
        }
        
        public UriBuilder ServerHostBaseUrl { get; set; }
        
        /// <summary>
        /// Runs after the resources are registered. It spins until the page script can see
        /// qlikprinting, loads the mashup page with a query built from ServerHost, then waits for
        /// the callback object to report ready; it throws MashupLoadException after
        /// HtmlPageLoadTimeOutMsec.
        /// </summary>
        void IRenderBrowserDriver.InitializePageRendering(IRenderBrowserRenderContext page)
        {
            //wait the script finishes to run and the object is ready to be used
            while (!page.EvaluateJavaScript<bool>(CheckGarvovexPrintingJsCode, false, null, true))
            {
                // The polling has no timeout, so the loop ends only when the script returns true;
                // Thread.Yield lets other ready threads run between evaluations.
                Thread.Yield();
            }

            var garvovexPrintingRenderAdapter = page.GetJavaScriptObject<JavaScriptCallBackObject>("qlikprinting");
            // Unlike the handler base, this keeps ServerHost's own query. Its parameters are sent
            // along with the fixed ones below, which overwrite keys of the same name.
            var remoteHostBaseUri = new UriBuilder(ServerHost);

            // Build default parameters
            var query = HttpUtility.ParseQueryString(remoteHostBaseUri.Query);
            // The callback value must equal the name used in RegisterJavaScriptObject and
            // GetJavaScriptObject.
            query["callback"] = "qlikprinting";
            // A fresh guid is made on each page load, unlike driverid, which stays the same for
            // the driver's lifetime.
            query["guid"] = Guid.NewGuid().ToString("N");
            query["opt"] = "noanimate";
            query["pollinterval"] = "5";
            query["multiinterval"] = "5";
            query["firstinterval"] = "5";
            query["driverid"] = _id.ToString("N");
            remoteHostBaseUri.Query = query.ToString();

            var url = ComposeUriPaths(remoteHostBaseUri.Uri.AbsoluteUri, $"/resources/{MashupPageName}");

            Log.InfoFormat("driver {0}, Loading mashup page at:{1}", _id, url.AbsoluteUri);
            page.Load(url);

            Log.InfoFormat("driver {0}, waiting for mashup JavaScript to evaluate", _id);
            
            // new TimeSpan(0, 0, 0, 0, ms) builds the wait from milliseconds, so 20000 gives 20
            // seconds.
            if (!garvovexPrintingRenderAdapter.WaitForReady(new TimeSpan(0, 0, 0, 0, HtmlPageLoadTimeOutMsec)))
            {
                Log.ErrorFormat("driver {0}, mashup JavaScript could not be downloaded or evaluated, does the process user have access to Sense hub?", _id);
                throw new MashupLoadException($"The evaluation of the startup JavaScript 'window.garvovexPrintingService = require(\"js/qlikprinting\")' for mashup.html timed out after {HtmlPageLoadTimeOutMsec} msec.\nCheck that all client related JavaScript files load without exceptions.");
            }
        }

        private static Uri ComposeUriPaths(string baseUrl, string path)
        {
            if (string.IsNullOrEmpty(baseUrl))
            {
                return new Uri(path);
            }

            if (string.IsNullOrEmpty(path))
            {
                return new Uri(baseUrl);
            }

            var builder = new UriBuilder(baseUrl);
            var localPath = $"{builder.Path.TrimEnd('/')}/{path.TrimStart('/')}";
            builder.Path = localPath;
            return builder.Uri;
        }

        /// <summary>
        /// Shared by both public render methods. Inside the browser's Render callback it runs two
        /// phases, each with its own timeout linked to the browser's token and its own frame
        /// filter. The first resizes the page to the requested dpi and size, confirmed by a marker
        /// frame. The second runs the render script, waits for a marker frame, then captures frames
        /// until they settle, and the captured image bytes are the result.
        /// </summary>
        private byte[] GenericRender(
            CallContextProxy callContextProxy, 
            string renderJSCode, 
            int dpi, 
            System.Drawing.Size size, 
            ImageType imageType, 
            int timeoutMsec, 
            out int queueTime, 
            out int renderTime)
        {

            // renderId is distinct for each call in the AppDomain. logSeq is a one-element array
            // so the lambdas can increment it by reference with Interlocked.
            var renderId = Interlocked.Increment(ref _renderId);
            var logSeq = new int[] { 0 };
            Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, mashup rendering JavaScript code: {renderJSCode}");
            try
            {
                #region EXCEPTIONS FOR INVALID CONDITIONS

                // These checks run before any page work, so an invalid dpi or size throws
                // ArgumentException without touching the browser.
                if (dpi < 1)
                    throw new ArgumentException("Invalid output dpi", "dpi");

                if (size.Width < 1)
                    throw new ArgumentException("Invalid output width", "size");

                if (size.Height < 1)
                    throw new ArgumentException("Invalid height", "size");
                #endregion

                // The render lambda writes these locals so they can be copied to the out
                // parameters after Render returns, because a lambda cannot capture out parameters.
                int dummyQueueTime = 0;
                int dummyRenderTime = 0;

                // storing context for asynch reasons
                _callContextProxy = callContextProxy;

                // The context was stored in _callContextProxy just above, so resource requests the
                // page makes during this render use it. Render receives the lambda and timeoutMsec
                // and returns the lambda's bytes.
                var result = _renderBrowser.Render((page, cancellationToken) =>
                {
                    var queueStopwatch = Stopwatch.StartNew();
                    try
                    {
                        // This is read right after the stopwatch starts, so the value is close to
                        // zero; later elapsed-time logs subtract it from the stopwatch reading.
                        dummyQueueTime = (int)queueStopwatch.ElapsedMilliseconds;

                        #region GET MASHUP JAVASCRIPT OBJECT AND RESET RESIZING STATE

                        // This is the same object InitializePageRendering waited on, and it is
                        // given this class's logger.
                        var garvovexRenderAdapter = page.GetJavaScriptObject<JavaScriptCallBackObject>("qlikprinting");
                        garvovexRenderAdapter.Log = Log;
                        #endregion

                        #region --- RESIZE FRAME OF SAME SIZE GET DISCARDED IN CEF_PAINT, CREATES PROBLEM

                        // Phase one: the frame callback sets filtered once a marker frame of
                        // exactly the new rendering size arrives, and the loop below waits on it.
                        using (var filtered = new ManualResetEventSlim(false))
                        {
                            // The timer starts when it is created, so the RenderJsTimeoutMsec
                            // budget covers all of phase one; the linked token fires on whichever
                            // comes first, the timer or the browser's token.
                            using (var jsResizeTimeoutCts = new CancellationTokenSource(RenderJsTimeoutMsec))
                            using (var globalOrJsCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, jsResizeTimeoutCts.Token))
                            {
                                var globalOrJsCancellationToken = globalOrJsCancellation.Token;

                                // The filter works in order: after cancellation, every frame is
                                // refused; after filtered is set, later frames are refused; frames
                                // whose size differs from RenderingSize are refused; only a marker
                                // frame sets filtered and returns true.
                                page.BeginFrameElaboration((frame) =>
                                {
                                    // could not be done resize within MIN(timeout), exit
                                    if (globalOrJsCancellation.IsCancellationRequested)
                                    {
                                        Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, resize could not be done within {RenderJsTimeoutMsec} msecs, stop waiting and keep rendering, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                        return false;
                                    }

                                    // second frame condition evaluated, exit
                                    if (filtered.IsSet)
                                        return false;

                                    // first frame exit (not with size)
                                    if ((frame.Width != page.RenderingSize.Width) || (frame.Height != page.RenderingSize.Height))
                                        return false;

                                    var isInitFrame = IsInitializationFrame(frame);
                                    if (isInitFrame)
                                    {
                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, RESIZE: VALID FRAME CONDITION");
                                        filtered.Set();
                                        return true;
                                    }

                                    Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, INVALID FRAME CONDITION, RESIZE CHECK,  isInitFrame:{isInitFrame}");
                                    return false;
                                });
                                // EndFrameElaboration sits in the outer finally, so it runs even
                                // if a script call throws, before phase two installs its own
                                // filter.
                                try
                                {
                                    Log.InfoFormat($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup running ClearJsCode, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                    // Page content is cleared before the resize is announced to
                                    // the script; both calls get the linked phase-one token.
                                    page.ExecuteJavaScript(ClearJsCode, globalOrJsCancellationToken);

                                    Log.InfoFormat($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup running BeginResizeJsCode, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                    page.ExecuteJavaScript(BeginResizeJsCode, globalOrJsCancellationToken);

                                    try
                                    {
                                        // The adapter's BeginResize is paired with
                                        // WaitForEndResize in the finally, so the adapter is
                                        // waited on even if SetDesideredOutputSettings throws.
                                        garvovexRenderAdapter.BeginResize();

                                        try
                                        {
                                            // Applies the requested dpi and pixel size that the
                                            // frame filter then compares against through
                                            // RenderingSize.
                                            page.SetDesideredOutputSettings(dpi, size);
                                        }
                                        finally
                                        {
                                            garvovexRenderAdapter.WaitForEndResize();
                                        }

                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, WAITING FOR NEW FRAME AFTER RESIZE");
                                        // Show and hide are sent every 100 ms so the page keeps
                                        // producing frames until the filter sees the marker. The
                                        // check at the top of each pass throws
                                        // OperationCanceledException once the phase-one budget or
                                        // the browser token expires.
                                        do
                                        {
                                            if (globalOrJsCancellationToken.IsCancellationRequested)
                                            {
                                                Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])},resize could not be done within {RenderJsTimeoutMsec} msecs or a global cancellation");
                                                globalOrJsCancellationToken.ThrowIfCancellationRequested();
                                            }
                                            page.ExecuteJavaScript(ShowJsCode, globalOrJsCancellationToken);
                                            page.ExecuteJavaScript(HideJsCode, globalOrJsCancellationToken);
                                        }
                                        while (!filtered.Wait(100)); // waits for resize completion of the mashup
                                    }
                                    finally
                                    {
                                        // endResize is sent in the finally, so the script receives
                                        // it after beginResize even when the wait above throws; it
                                        // uses the same token.
                                        page.ExecuteJavaScript(EndResizeJsCode, globalOrJsCancellationToken);
                                    }
                                }
                                finally
                                {
                                    page.EndFrameElaboration();
                                }
                            }
                        }

                        #endregion

                        #region --- EFFECTIVE RESIZING, THEN TAKE SNAPSHOT

                        // Phase two starts with a fresh filter and a fresh RenderJsTimeoutMsec
                        // budget. The callback below updates the counters and latestBmp, while
                        // verifyFrame resets filtered and flips waitForInvalidFrame; they share
                        // these locals through the closure.
                        using (var filtered = new ManualResetEventSlim(false))
                        {
                            using (var jsResizeTimeoutCts = new CancellationTokenSource(RenderJsTimeoutMsec))
                            using (var globalOrJsCancellation = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, jsResizeTimeoutCts.Token))
                            {
                                var globalOrJsCancellationToken = globalOrJsCancellation.Token;

                                // True while the driver waits for the marker frame that follows
                                // the render script; false while it waits for rendered content.
                                var waitForInvalidFrame = false;
                                // Holds a copy of the previous captured frame for comparison. The
                                // callback disposes and replaces it on each capture, and
                                // verifyFrame and the finally dispose the last one.
                                Bitmap latestBmp = null;
                                // equalityCounter counts consecutive equal captures, including the
                                // first of the run, and snapshotCounter counts all captures;
                                // lastValidFrameCount appears only in log messages.
                                var equalityCounter = 0;
                                var snapshotCounter = 0;
                                var framecount = 0;
                                // -1 means there is no current matching frame.
                                var lastValidFrameCount = -1;
                                page.BeginFrameElaboration((frame) =>
                                {
                                    // The count is taken before any filtering, so it numbers every
                                    // delivered frame. Frames that arrive while resources are
                                    // still loading are refused before the cancellation check, so
                                    // an expired budget is logged only once loading ends.
                                    ++framecount;

                                    // if resources are not loaded, wait and exit
                                    if (page.LoadingResourceCount() > 0)
                                        return false;

                                    // could not be done snapshot within MIN(timeout), exit
                                    if (globalOrJsCancellation.IsCancellationRequested)
                                    {
                                        Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, external resources could not be loaded within {RenderJsTimeoutMsec} msecs, stop waiting and keep rendering, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                        return false;
                                    }

                                    var isInitFrame = false;
                                    // second frame condition evaluated, exit
                                    if (filtered.IsSet)
                                    {
                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, FILTERED IS SET, SKIPPING SNAPSHOT");
                                        return false;
                                    }

                                    isInitFrame = IsInitializationFrame(frame);
                                    // Here a marker is expected, and a marker frame ends the wait
                                    // started before the render script. The & on two bools gives
                                    // the same result as && here.
                                    if (waitForInvalidFrame & isInitFrame)
                                    {
                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, HIDE: VALID FRAME CONDITION");
                                        // Frames gathered so far are cleared before filtered is
                                        // signalled; the same is done after each capture below.
                                        page.ClearFrames();
                                        filtered.Set();
                                        return true;
                                    }

                                    // Here content is expected, and any non-marker frame counts as
                                    // a capture. A marker frame at this stage, or a non-marker
                                    // frame while the marker is awaited, falls through to the
                                    // refusal below.
                                    if (!waitForInvalidFrame && !isInitFrame)
                                    {
                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, FRAME:{framecount}, SHOW: VALID FRAME CONDITION");
                                        ++snapshotCounter;
                                        // frame to be saved
                                        var newBmp = frame.GetBitmap();

                                        // Compares against the previous capture. Example with a
                                        // threshold of 3: captures A, A, B, B, B give
                                        // equalityCounter 1, 2, 1, 2, 3, and the fifth capture
                                        // reaches the threshold with snapshotCounter at 5.
                                        if ((latestBmp == null) || (ImageHelper.AreBitmapsEqual(latestBmp, newBmp)))
                                        {
                                            Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, FRAME:{framecount} EQUAL TO FRAME {lastValidFrameCount}");
                                            ++equalityCounter;
                                            lastValidFrameCount = framecount;
                                        }
                                        else
                                        {
                                            // previous frame not equal to this, reset counter and lastValidFrame
                                            equalityCounter = 1;
                                            // A differing frame starts a new run of length 1,
                                            // since it is itself the first frame of that run.
                                            lastValidFrameCount = -1;
                                        }

                                        if (latestBmp != null)
                                        {
                                            latestBmp.Dispose();
                                        }

                                        // A new Bitmap of the same size is drawn from newBmp and
                                        // kept as latestBmp, so the comparison image is one this
                                        // method creates and disposes.
                                        var newTmpBmp = new Bitmap(newBmp.Width, newBmp.Height);
                                        using (var g = Graphics.FromImage(newTmpBmp))
                                        {
                                            // set dest size no need for resize. Copy without transparency.
                                            var rect = new Rectangle(0, 0, newTmpBmp.Width, newTmpBmp.Height);                                            
                                            g.DrawImage(newBmp, rect, rect, GraphicsUnit.Pixel);
                                        }
                                        latestBmp = newTmpBmp;
                                        // a little over-drastic, better with countdown
                                        page.ClearFrames();
                                        filtered.Set();
                                        return true;
                                    }

                                    Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, INVALID FRAME CONDITION, RENDER CHECK, waitForInvalidFrame:{waitForInvalidFrame}, isInitFrame:{isInitFrame}");
                                    return false;
                                });
                                try
                                {
                                    // wait for initial invalid frame from mashup
                                    filtered.Reset();
                                    // This is set before the script runs, so the callback treats
                                    // the first marker frame after it as the end of the render.
                                    waitForInvalidFrame = true;
                                    // BeginRender and EndRender bracket the render script.
                                    // EndRender sits in a finally and gets the linked token, so it
                                    // runs even if the script call throws.
                                    garvovexRenderAdapter.BeginRender();
                                    try
                                    {
                                        Log.InfoFormat($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup running ExecuteJavaScript, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                        page.ExecuteJavaScript(renderJSCode, globalOrJsCancellationToken);
                                    }
                                    finally
                                    {
                                        garvovexRenderAdapter.EndRender(globalOrJsCancellationToken);
                                    }

                                    #region HIDE/SHOW CYCLE UNTIL NEW FRAME CONDITION SET
                                    Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, WAITING FOR HIDE FRAME AFTER RENDER");
                                    
                                    // Blocks until the marker frame is seen. Wait with a token
                                    // throws OperationCanceledException when the phase-two budget
                                    // or the browser token expires.
                                    filtered.Wait(globalOrJsCancellationToken); // butterfly catcher
                                    
                                    #endregion

                                    #region CHECK BITMAP-GENERATION COUNTERS
                                    // fId receives the frame id from TakeFrame, and bytes holds
                                    // the result.
                                    var fId = 0;
                                    byte[] bytes = null;
                                    Func<int, byte[]> verifyFrame = null;
                                    // The lambda is declared first and assigned second so it can
                                    // call itself. Each pass resets filtered, asks for a content
                                    // frame, waits until the callback captures exactly one, then
                                    // either takes the final frame or recurses. Every pass adds
                                    // one to snapshotCounter, so when SnapshotMaxCount is at least
                                    // 1 there are at most that many passes unless the token throws
                                    // first.
                                    verifyFrame = (pfId) =>
                                    {
                                        filtered.Reset();
                                        waitForInvalidFrame = false;
                                        do
                                        {
                                            if (globalOrJsCancellationToken.IsCancellationRequested)
                                            {
                                                Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, image generation timed out in JavaScript after {RenderJsTimeoutMsec} msec or a global cancellation");
                                                globalOrJsCancellationToken.ThrowIfCancellationRequested();
                                            }
                                            // Hide then show, the reverse of phase one, is sent
                                            // every 100 ms until the callback captures a content
                                            // frame.
                                            page.ExecuteJavaScript(HideJsCode, globalOrJsCancellationToken);
                                            page.ExecuteJavaScript(ShowJsCode, globalOrJsCancellationToken);
                                        }
                                        while (!filtered.Wait(100));

                                        // REQUIRED TO AVOID CACHING PROBLEM IN ENGINE. FOR THE FIRST ATTEMPT CURRENT FRAME IS UPDATED AT RENDERING END,
                                        // BUT FOR THE SECOND ATTEMPT THE TAKEFRAME OF THE WHILE LOOP ABOVE HAPPEN TOO QUICKLY AS THE PAGE DOESN'T HAVE TIME TO REFRESH

                                        page.WaitForAvailableFrame(globalOrJsCancellationToken);

                                        Log.Debug($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, VERIFY FRAME PASSED, SNAPSHOT TAKEN");

                                        // The counters reflect the capture just made. The result
                                        // bytes come from TakeFrame in the requested imageType,
                                        // not from the stored bitmap.
                                        if ((equalityCounter >= SnapshotEqualityThreshold) || (snapshotCounter >= SnapshotMaxCount))
                                        {
                                            bytes = page.TakeFrame(imageType, out fId, globalOrJsCancellationToken);
                                            if (snapshotCounter >= SnapshotMaxCount)
                                            {
                                                Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, maximum number of image comparison reached: {SnapshotMaxCount}");
                                            }
                                            else
                                            {
                                                Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, {equalityCounter} images in a row equal after {snapshotCounter} attempts");
                                            }
                                            // latestBmp is released once the result is taken; the
                                            // finally below checks for null, so it is not disposed
                                            // twice.
                                            if (latestBmp != null)
                                            {
                                                latestBmp.Dispose();
                                                latestBmp = null;
                                            }
                                            return bytes;
                                        }
                                        else
                                        {
                                            // trigger loop again
                                            return verifyFrame(fId);
                                        }
                                    };
                                    Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup running verifyFrame, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                                    // This is the first pass, and fId is still 0 here.
                                    bytes = verifyFrame(fId);
                                    #endregion

                                    // The elapsed milliseconds since the lambda started, less the
                                    // near-zero queue reading; it reaches renderTime only through
                                    // dummyRenderTime.
                                    dummyRenderTime = (int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime;
                                    Log.Info($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, rendering completed with success in {dummyRenderTime} msec. size (px): {page.RenderingSize.Width} x {page.RenderingSize.Height}, zoom: {page.Zoom}, dpi: {page.Dpi}");

                                    return bytes;
                                }
                                finally
                                {
                                    // This runs on every exit from phase two, so the comparison
                                    // bitmap is released and the frame filter ended after errors
                                    // and cancellations too.
                                    if (latestBmp != null)
                                    {
                                        latestBmp.Dispose();
                                        latestBmp = null;
                                    }
                                    page.EndFrameElaboration();
                                }
                            }
                        }

                        #endregion
                    }
                    catch (JavaScriptException jsex)
                    {
                        // There are two outcomes. With ReloadBrowserTab, the page is recycled and
                        // the inner exception is thrown; otherwise the error becomes an
                        // OperationCanceledException tied to the browser token. An exception
                        // thrown from a catch clause is not handled by the sibling catches below,
                        // so the second case does not recycle the page.
                        Log.Error($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup JavaScriptException, ReloadBrowserTab is {jsex.ReloadBrowserTab}, error is {jsex.Message}, elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                        if (jsex.ReloadBrowserTab)
                        {
                            page.ThrashAndRecycle();
                            throw jsex.InnerException;
                        }
                        else
                            throw new OperationCanceledException("Cancelling the rendering after a JavaScript exception", jsex.InnerException, cancellationToken);
                    }
                    catch (OperationCanceledException cancellationException)
                    {
                        // Cancellations, including the two phase timeouts, recycle the page and
                        // then rethrow the same exception with its stack.
                        Log.Error($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup was canceled while rendering: {renderJSCode}, error: {cancellationException.Message}, launching page.ThrashAndRecycle(), elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                        page.ThrashAndRecycle();
                        throw;
                    }
                    catch (Exception e)
                    {
                        // Any other failure inside the lambda also recycles the page and is
                        // rethrown unchanged.
                        Log.Error($"DRIVER:{_id}, RENDERID:{renderId}, SEQ:{Interlocked.Increment(ref logSeq[0])}, mashup generic exception while rendering: {renderJSCode}, error: {e.Message}, launching page.ThrashAndRecycle(), elapsed msecs since start {((int)queueStopwatch.ElapsedMilliseconds - dummyQueueTime)}");
                        page.ThrashAndRecycle();
                        throw;
                    }
                }, timeoutMsec);

                // These are copied only when Render returns normally.
                queueTime = dummyQueueTime;
                renderTime = dummyRenderTime;
                return result;
            }
            catch (AggregateException agg)
            {
                // When Render reports an AggregateException, its first inner exception is rethrown
                // with its original stack trace through ExceptionDispatchInfo, so callers see, for
                // example, the OperationCanceledException itself. An aggregate with no inner
                // exceptions is rethrown as it is, and other exception types pass through
                // untouched.
                if (agg.InnerExceptions.Any())
                {
                    ExceptionDispatchInfo.Capture(agg.InnerExceptions[0]).Throw();
                }
                throw;
            }
        }
        
        /// <summary>
        /// Renders from snapshot data instead of an app object. The data goes to the page as one
        /// JSON string and the options as a separate object, and the rest is GenericRender's work.
        /// </summary>
        public byte[] RenderOfflineSnapshot(
            CallContextProxy callContextProxy,
            string snapshotData,
            int dpi,
            int width,
            int height,
            ImageType imageType,
            string languageCode,
            bool transparentBackground,
            string themeName,
            int timeoutMsec,
            out int queueTime,
            out int renderTime)
        {
            // The anonymous type takes its property names from the variables, so with camel-case
            // resolution it serializes as, for example,
            // {"transparentBackground":true,"themeName":"dark"}.
            var snapshotConfig = new
            {
                transparentBackground,
                themeName
            };

            var serializerSettings = new JsonSerializerSettings()
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver()
            };

            // snapshotData is serialized as a string, so the page receives a quoted JavaScript
            // string literal with quotes and backslashes escaped, not parsed JSON; a null value
            // becomes null.
            var renderJSCode = string.Format(RenderSnapshotJsCode, JsonConvert.SerializeObject(snapshotData), JsonConvert.SerializeObject(snapshotConfig, serializerSettings));

            return GenericRender(callContextProxy, renderJSCode, dpi, new System.Drawing.Size(width, height), imageType, timeoutMsec, out queueTime, out renderTime);
        }

        /// <summary>
        /// Builds the render call from the four identifiers and passes size, dpi, image type and
        /// timeout to GenericRender unchanged.
        /// </summary>
        public byte[] Render(
            CallContextProxy callContextProxy,
            string appId,
            string identity,
            string typeId,
            string objId,
            Size size,
            int dpi,
            ImageType imageType,
            int timeoutMsec,
            out int queueTime,
            out int renderTime)            
        {
            // Each identifier is JSON-encoded, so appId abc becomes "abc", a null becomes null,
            // and quotes and backslashes inside a value are escaped within the literal.
            var renderJSCode = string.Format(RenderJsCode,
                                                JsonConvert.SerializeObject(appId),
                                                JsonConvert.SerializeObject(identity),
                                                JsonConvert.SerializeObject(typeId),
                                                JsonConvert.SerializeObject(objId));

            return GenericRender(callContextProxy, renderJSCode, dpi, size, imageType, timeoutMsec, out queueTime, out renderTime);
        }

        /// <summary>
        /// Returns true only when all four corners match exactly: black top-left, red top-right,
        /// green bottom-left and blue bottom-right. The checks stop at the first mismatch, and a
        /// 1x1 frame can never match, because all four reads hit the same pixel.
        /// </summary>
        private bool IsInitializationFrame(IRenderBrowserPageFrame frame)
        {
            var blk = frame[0, 0];
            if (blk.ToArgb() != BlkColor) return false;
            var red = frame[frame.Width - 1, 0];
            if (red.ToArgb() != RedColor) return false;
            var grn = frame[0, frame.Height - 1];
            if (grn.ToArgb() != GrnColor) return false;
            var blu = frame[frame.Width - 1, frame.Height - 1];
            if (blu.ToArgb() != BlueColor) return false;
            return true;
        }
        /// <summary>
        /// Releases the wait in InitializePageResources. Once set, the event stays set, so later
        /// calls have no further effect.
        /// </summary>
        public void Start()
        {
            _initializeEvent.Set();
        }
    }
}
