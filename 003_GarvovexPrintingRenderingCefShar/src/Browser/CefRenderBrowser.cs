/*
 * Implements the render browser by handing each render call to one worker queue of browser tabs.
 * The queue is created lazily on the first Render, ShutDown or Dispose. It receives the renderer
 * count, the per-tab pixel limit and two driver callbacks, one setting up a tab's served resources
 * and one its rendering settings. Each callback goes through a short-lived context object that is
 * disposed right after. Render forwards the caller's code together with the current DPI-reset flag
 * and size limit.
 */
using System;
using System.Threading;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{
    /// <summary>
    /// An implementation of the <see cref="IRenderBrowser"/> interface powered by Chromium.
    /// </summary>
    public class CefRenderBrowser: IRenderBrowser
    {
        private readonly int _coresToUse;
        private readonly ICefSharpLoggerFactory _logFactory;
        private readonly Lazy<CefRequestWorkerQueue> _cefWorkerQueue;
        private bool _disposed;

        private log4net.ILog _log;
        private int _maxRenderers;

        public CefRenderBrowser(
            IRenderBrowserDriver driver, 
            int coresToUse, 
            ICefSharpLoggerFactory logFactory)
        {
            _coresToUse = coresToUse;
            _logFactory = logFactory;
            _log = _logFactory.GetLog(typeof(CefRenderBrowser));

            ResetDpiAndZoomOnEachRequest = false;

            // Zero or a negative value means all processors but one, never fewer than one, so 8
            // processors give 7 renderers and a single processor gives 1.
            _maxRenderers = coresToUse > 0 ? coresToUse : Math.Max(Environment.ProcessorCount - 1, 1);
            MaxRenderingSize = new System.Drawing.Size(3000, 3000);
            // The factory reads MaximumRenderers and MaxRenderedPixelsPerTab only when it runs, so
            // changes made after the first Render, ShutDown or Dispose do not reach the queue.
            // ExecutionAndPublication makes concurrent first callers share one queue.
            _cefWorkerQueue = new Lazy<CefRequestWorkerQueue>(
                () =>
                    {
                        _log.InfoFormat("Creating CefRequestWorkerQueue with {0} renderers and {1} maximum pixels per tab", MaximumRenderers, MaxRenderedPixelsPerTab);
                        return new CefRequestWorkerQueue(
                            MaximumRenderers, 
                            logFactory,
                            MaxRenderedPixelsPerTab, 
                            cefTab =>
                            {
                                // Driver configures resources that need to be served
                                using (var context = new CefTabResourceContext(cefTab, logFactory))
                                {
                                    context.Log.InfoFormat("driver inititalizes the tab resources");
                                    driver.InitializePageResources(context);
                                }
                            }, 
                            cefTab =>
                            {
                                // Driver configures the render information
                                using (var context = new CefTabRenderContext(cefTab, ResetDpiAndZoomOnEachRequest, MaxRenderingSize, logFactory))
                                {
                                    // ResetDpiAndZoomOnEachRequest and MaxRenderingSize are read
                                    // each time this callback runs, not captured at construction.
                                    context.Log.InfoFormat("driver inititalizes the tab rendering");
                                    driver.InitializePageRendering(context);
                                }
                            }, 10000);
                    },
                LazyThreadSafetyMode.ExecutionAndPublication);
        }

        public int MaximumRenderers
        {
            get { return _maxRenderers; }
            set { _maxRenderers = value; }
        }

        public bool ResetDpiAndZoomOnEachRequest { get; set; }

        /// <summary>
        /// Stays 0 unless it is set before the queue is created.
        /// </summary>
        public long MaxRenderedPixelsPerTab { get; set; }

        public System.Drawing.Size MaxRenderingSize { get; set; }

        /// <summary>
        /// Creates the queue if nothing has used it yet, then returns the queue's own result for
        /// the given timeout.
        /// </summary>
        public bool ShutDown(TimeSpan timeout)
        {
            return _cefWorkerQueue.Value.ShutDown(timeout);
        }
        #region IRenderBrowser
        T IRenderBrowser.Render<T>(Func<IRenderBrowserRenderContext, CancellationToken, T> renderCode, int timeoutMsec)
        {
            return _cefWorkerQueue.Value.ProcessRequest(renderCode, ResetDpiAndZoomOnEachRequest, MaxRenderingSize, timeoutMsec);
        }
        #endregion IRenderBrowser

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeat calls return at once. The finalizer path passes false, touches no managed objects
        /// and only marks the instance disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                _cefWorkerQueue.Value.Dispose();
            }
          
            _disposed = true;
        }

        ~CefRenderBrowser()
        {
            Dispose(false);
        }
    }
}
