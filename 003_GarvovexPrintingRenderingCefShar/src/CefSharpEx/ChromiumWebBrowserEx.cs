/*
 * Runs an off-screen Chromium browser that acts as its own render handler, passing every call on
 * to CefSharp's default handler and also turning paints into two events. On each OnPaint the
 * default handler first stores the pixels and a frame number is taken. FilterScreenshot then
 * receives the raw buffer and may reject the frame. Only accepted frames reach NewScreenshotEx, as
 * a Bitmap built from the default handler's buffer. Requests go through a RequestHandlerEx that
 * shares the given request counter.
 */
using System;
using System.Threading;
using CefSharp;
using CefSharp.Enums;
using CefSharp.Structs;
using CefSharp.OffScreen;
namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
internal class ChromiumWebBrowserEx : ChromiumWebBrowser, IRenderHandler
{
        private  int _frameCounter;
     readonly private  int _currentFrameId;
        readonly private  object _currentFrameIdLock = new object();
        private  ICefSharpLoggerFactory logFactory;

        public event EventHandler<FilterScreenshotEventArgs> FilterScreenshot;
        public event EventHandler<NewScreenshotExEventArgs> NewScreenshotEx;

        private readonly DefaultRenderHandler _defaultRenderHandler;

        public ChromiumWebBrowserEx(
            BrowserSettings browserSettings,
            RequestContext requestContext,
            ICefSharpLoggerFactory logFactory,
            RequestCounter requestCounter
        ) : this("about:blank", browserSettings, requestContext, logFactory, requestCounter)
        {
        }

        /// <summary>
        /// Passing false to the base keeps the native browser from being created in this
        /// constructor.
        /// </summary>
        public ChromiumWebBrowserEx(string address,
            BrowserSettings browserSettings,
            RequestContext requestContext,
            ICefSharpLoggerFactory logFactory,
            RequestCounter requestCounter
        ) : base(address, browserSettings, requestContext, false)
        {
            this.logFactory = logFactory;
            this.RequestHandler = new RequestHandlerEx(logFactory, requestCounter);
            this.StandardScreenshotEnabled = true;
                  // The default handler is created before this object installs itself as
                  // RenderHandler. The members below delegate to it for screen info, view size,
                  // cursors, popups, IME and dragging.
                  this._defaultRenderHandler = new global::CefSharp.OffScreen.DefaultRenderHandler(this);
      this.RenderHandler = ((global::CefSharp.OffScreen.IRenderHandler) this);

        }
 
        public bool StandardScreenshotEnabled { get; set; }

        /// <summary>
        /// Throws if RequestHandler has been replaced by a handler that is not an
        /// IRequestHandlerEx.
        /// </summary>
        public IRequestHandlerEx RequestHandlerEx
        {
            get
            {
                var requestHandler = this.RequestHandler as IRequestHandlerEx;
                if (requestHandler == null)
                {
                    throw new Exception("ResourceRequestHandlerFactory must be of type IResourceRequestHandlerFactoryEx");
                }
                return requestHandler;
            }
        }

        ScreenInfo? global::CefSharp.OffScreen.IRenderHandler.GetScreenInfo() => this._defaultRenderHandler.GetScreenInfo();

        Rect global::CefSharp.OffScreen.IRenderHandler.GetViewRect() => this._defaultRenderHandler.GetViewRect();

        bool global::CefSharp.OffScreen.IRenderHandler.GetScreenPoint(int viewX, int viewY, out int screenX, out int screenY) => this._defaultRenderHandler.GetScreenPoint(viewX, viewY, out screenX, out screenY);

        void global::CefSharp.OffScreen.IRenderHandler.OnPaint(PaintElementType type, Rect dirtyRect, IntPtr buffer, int width, int height)
        {
            // Runs first, so the default handler's BitmapBuffer already holds this frame when
            // NewScreenshotEx builds its Bitmap.
            this._defaultRenderHandler.OnPaint(type, dirtyRect, buffer, width, height);

            // This thread-safe counter gives 1 for the first paint, and both events for one paint
            // carry the same number.
            var frameId = Interlocked.Increment(ref _frameCounter);
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot cause a null reference.
            var handler1 = this.FilterScreenshot;
            if (handler1 != null)
            {
                // BitmapInfo points at the buffer passed to this call, with 4 bytes per pixel; it
                // is not a copy.
                var filterScreenshotEventArgs = new FilterScreenshotEventArgs(
                    new BitmapInfo
                    {
                        Buffer = buffer,
                        Width = width,
                        Height = height,
                        BytesPerPixel = 4
                    }, frameId);
                handler1((object)this, filterScreenshotEventArgs);
                // If Accept is false after the handlers run, the frame is dropped and
                // NewScreenshotEx is not raised. With no FilterScreenshot subscribers, this check
                // is skipped.
                if (!filterScreenshotEventArgs.Accept)
                {
                    return;
                }
            }
            var handler2 = this.NewScreenshotEx;
            if (handler2 != null)
            {
                // The Bitmap is disposed as soon as the handlers return, so a subscriber that
                // keeps the image must copy it.
                using (var bitmap = _defaultRenderHandler.BitmapBuffer.CreateBitmap())
                    handler2(this, new NewScreenshotExEventArgs(bitmap, frameId));
            }
        }

        void global::CefSharp.OffScreen.IRenderHandler.OnCursorChange(IntPtr cursor, CursorType type, CursorInfo customCursorInfo) => this._defaultRenderHandler.OnCursorChange(cursor, type, customCursorInfo);

        bool global::CefSharp.OffScreen.IRenderHandler.StartDragging(IDragData dragData, DragOperationsMask mask, int x, int y) => this._defaultRenderHandler.StartDragging(dragData, mask, x, y);

        void global::CefSharp.OffScreen.IRenderHandler.UpdateDragCursor(DragOperationsMask operation) => this._defaultRenderHandler.UpdateDragCursor(operation);

        void global::CefSharp.OffScreen.IRenderHandler.OnPopupShow(bool show) => this._defaultRenderHandler.OnPopupShow(show);

        void global::CefSharp.OffScreen.IRenderHandler.OnPopupSize(Rect rect) => this._defaultRenderHandler.OnPopupSize(rect);

        void global::CefSharp.OffScreen.IRenderHandler.OnImeCompositionRangeChanged(Range selectedRange, Rect[] characterBounds) => this._defaultRenderHandler.OnImeCompositionRangeChanged(selectedRange, characterBounds);

        /// <summary>
        /// Accelerated paints do nothing here, so only OnPaint produces screenshot events.
        /// </summary>
        void global::CefSharp.OffScreen.IRenderHandler.OnAcceleratedPaint(PaintElementType type, Rect dirtyRect, IntPtr sharedHandle)
        {
        }

        void global::CefSharp.OffScreen.IRenderHandler.OnVirtualKeyboardRequested(IBrowser browser, TextInputMode inputMode)
        {
        }
    }

}
