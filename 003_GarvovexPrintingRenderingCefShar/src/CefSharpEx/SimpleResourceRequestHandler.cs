/*
 * Handles resource requests by returning one fixed resource handler for every request and tracking
 * how many main-frame requests are in flight. A main-frame request increments the shared counter
 * before it loads and decrements it when its load completes, logging the count both times. The
 * other hooks are not customized: the filters are null and the boolean hooks return false. The
 * file also defines the event arguments that carry a screenshot Bitmap and its frame number.
 */
using System;
using CefSharp;
using log4net;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class SimpleResourceRequestHandler: IResourceRequestHandler
    {
        private readonly IResourceHandler _resourceHandler;
        private readonly ICefSharpLoggerFactory _logFactory;
        private readonly RequestCounter _requestCounter;
        private readonly ILog _log;

        public SimpleResourceRequestHandler(IResourceHandler resourceHandler, ICefSharpLoggerFactory logFactory, RequestCounter requestCounter) 
        {
            _resourceHandler = resourceHandler;
            _logFactory = logFactory;
            _requestCounter = requestCounter;
            _log = logFactory.GetLog(typeof(SimpleResourceRequestHandler));
        }

        ICookieAccessFilter IResourceRequestHandler.GetCookieAccessFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return null;
        }

        IResourceHandler IResourceRequestHandler.GetResourceHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            // The same handler instance answers every request that reaches this object.
            return _resourceHandler;
        }

        IResponseFilter IResourceRequestHandler.GetResourceResponseFilter(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return null;
        }

        CefReturnValue IResourceRequestHandler.OnBeforeResourceLoad(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IRequestCallback callback)
        {
            // Only main-frame requests are counted, so loads made by child frames do not change
            // the counter.
            if (frame.IsMain)
            {
                _requestCounter.Increment();
                _log.Debug($"OnBeforeResourceLoad: {request.Url}, request count: {_requestCounter.Count()}");
            }

            
            // Continue lets the load proceed at once without using the callback.
            return CefReturnValue.Continue;
        }

        bool IResourceRequestHandler.OnProtocolExecution(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request)
        {
            return false;
        }


        void IResourceRequestHandler.OnResourceLoadComplete(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, UrlRequestStatus status, long receivedContentLength)
        {

            if (frame.IsMain)
            {
                _requestCounter.Decrement();
                _log.Debug($"OnResourceLoadComplete: {request.Url}, length: {receivedContentLength}, request count: {_requestCounter.Count()}");
            }
        }

        void IResourceRequestHandler.OnResourceRedirect(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response, ref string newUrl)
        {
        }

        /// <summary>
        /// Returning false lets the response be used as received, without restarting the request.
        /// </summary>
        bool IResourceRequestHandler.OnResourceResponse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, IResponse response)
        {
            return false;
        }
    }

    /// <summary>
    /// Carries a Bitmap supplied by the raiser. ChromiumWebBrowserEx disposes it once its handlers
    /// return, so a subscriber that keeps the image must copy it.
    /// </summary>
    public class NewScreenshotExEventArgs : EventArgs
    {
        public System.Drawing.Bitmap Screenshot { private set; get; }
        public int FrameId { private set; get; }

        public NewScreenshotExEventArgs(System.Drawing.Bitmap screenshot, int frameId)
        {
            this.Screenshot = screenshot;
            this.FrameId = frameId;
        }
    }
}
