// Stand-in for CefSharp.OffScreen (not served here; a renderer is not rebuilt): an off-screen
// browser that loads no page and runs no script; each load, resize or invalidation paints one
// blank (white) frame of the browser's size through its render handler.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using CefSharp.Enums;
using CefSharp.Structs;

namespace CefSharp.OffScreen
{
    public interface IRenderHandler : IDisposable
    {
        ScreenInfo? GetScreenInfo();
        Rect GetViewRect();
        bool GetScreenPoint(int viewX, int viewY, out int screenX, out int screenY);
        void OnPaint(PaintElementType type, Rect dirtyRect, IntPtr buffer, int width, int height);
        void OnAcceleratedPaint(PaintElementType type, Rect dirtyRect, IntPtr sharedHandle);
        void OnCursorChange(IntPtr cursor, CursorType type, CursorInfo customCursorInfo);
        bool StartDragging(IDragData dragData, DragOperationsMask mask, int x, int y);
        void UpdateDragCursor(DragOperationsMask operation);
        void OnPopupShow(bool show);
        void OnPopupSize(Rect rect);
        void OnImeCompositionRangeChanged(Range selectedRange, Rect[] characterBounds);
        void OnVirtualKeyboardRequested(IBrowser browser, TextInputMode inputMode);
    }

    /// <summary>Copy of the last painted BGRA frame.</summary>
    public class BitmapBuffer
    {
        private byte[] _buffer;
        private int _width, _height;

        public void UpdateBuffer(int width, int height, IntPtr buffer)
        {
            lock (this)
            {
                _width = width;
                _height = height;
                _buffer = new byte[width * height * 4];
                Marshal.Copy(buffer, _buffer, 0, _buffer.Length);
            }
        }

        public Bitmap CreateBitmap()
        {
            lock (this)
            {
                var bitmap = new Bitmap(_width, _height, PixelFormat.Format32bppArgb);
                var data = bitmap.LockBits(new Rectangle(0, 0, _width, _height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (var row = 0; row < _height; row++)
                    Marshal.Copy(_buffer, row * _width * 4, data.Scan0 + row * data.Stride, _width * 4);
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }
    }

    public class DefaultRenderHandler : IRenderHandler
    {
        private readonly ChromiumWebBrowser _browser;

        public DefaultRenderHandler(ChromiumWebBrowser browser) { _browser = browser; }

        public BitmapBuffer BitmapBuffer { get; } = new BitmapBuffer();

        public ScreenInfo? GetScreenInfo() => new ScreenInfo { DeviceScaleFactor = 1 };
        public Rect GetViewRect() => new Rect(0, 0, _browser.Size.Width, _browser.Size.Height);
        public bool GetScreenPoint(int viewX, int viewY, out int screenX, out int screenY)
        {
            screenX = viewX;
            screenY = viewY;
            return false;
        }
        public void OnPaint(PaintElementType type, Rect dirtyRect, IntPtr buffer, int width, int height) => BitmapBuffer.UpdateBuffer(width, height, buffer);
        public void OnAcceleratedPaint(PaintElementType type, Rect dirtyRect, IntPtr sharedHandle) { }
        public void OnCursorChange(IntPtr cursor, CursorType type, CursorInfo customCursorInfo) { }
        public bool StartDragging(IDragData dragData, DragOperationsMask mask, int x, int y) => false;
        public void UpdateDragCursor(DragOperationsMask operation) { }
        public void OnPopupShow(bool show) { }
        public void OnPopupSize(Rect rect) { }
        public void OnImeCompositionRangeChanged(Range selectedRange, Rect[] characterBounds) { }
        public void OnVirtualKeyboardRequested(IBrowser browser, TextInputMode inputMode) { }
        public void Dispose() { }
    }

    public class ChromiumWebBrowser : IWebBrowser, IBrowser, IBrowserHost, IFrame
    {
        private Size _size = new Size(1366, 768);
        private double _zoomLevel;
        private bool _disposed;

        public ChromiumWebBrowser(string address = "", BrowserSettings browserSettings = null, RequestContext requestContext = null, bool automaticallyCreateBrowser = true)
        {
            Address = address;
            RequestContext = requestContext;
            if (automaticallyCreateBrowser)
                CreateBrowser();
        }

        public event EventHandler BrowserInitialized;
        public event EventHandler<ConsoleMessageEventArgs> ConsoleMessage;
        public event EventHandler<FrameLoadStartEventArgs> FrameLoadStart;
        public event EventHandler<FrameLoadEndEventArgs> FrameLoadEnd;
        public event EventHandler<LoadingStateChangedEventArgs> LoadingStateChanged;

        public IRequestHandler RequestHandler { get; set; }
        public IRenderHandler RenderHandler { get; set; }
        public RequestContext RequestContext { get; }
        public bool IsBrowserInitialized { get; private set; }
        public bool IsLoading { get; private set; }
        public string Address { get; private set; }

        public Size Size
        {
            get { return _size; }
            set { _size = value; Paint(); }
        }

        public void CreateBrowser()
        {
            IsBrowserInitialized = true;
            BrowserInitialized?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Loads asynchronously, as the browser does: the load events follow on another thread.</summary>
        public void Load(string url)
        {
            Address = url;
            IsLoading = true;
            // Unlike CefSharp, no LoadingStateChanged with IsLoading true is raised when the load
            // starts; only the final false one follows, with status 200 whatever the URL.
            Task.Delay(50).ContinueWith(_ =>
            {
                if (_disposed)
                    return;
                FrameLoadStart?.Invoke(this, new FrameLoadStartEventArgs(this));
                Paint();
                IsLoading = false;
                FrameLoadEnd?.Invoke(this, new FrameLoadEndEventArgs(this, 200));
                LoadingStateChanged?.Invoke(this, new LoadingStateChangedEventArgs(false));
            });
        }

        public void Stop()
        {
            // Raises no LoadingStateChanged, unlike CefSharp; a pending Load still completes and
            // raises its events, since its continuation checks only _disposed.
            IsLoading = false;
        }

        public void RegisterJsObject(string name, object objectToBind) { }

        public IBrowser GetBrowser() => this;
        public IFrame GetMainFrame() => this;
        public Task<double> GetZoomLevelAsync() => Task.FromResult(_zoomLevel);
        public void SetZoomLevel(double zoomLevel) => _zoomLevel = zoomLevel;
        /// <summary>
        /// Ignores the script; CefSharp runs it in the main frame.
        /// </summary>
        public void ExecuteScriptAsync(string script) { }
        public Task<JavascriptResponse> EvaluateScriptAsync(string script) => EvaluateScriptAsync(script, "about:blank");

        /// <summary>No script engine: only the device pixel ratio, which follows the zoom level, is known.</summary>
        public Task<JavascriptResponse> EvaluateScriptAsync(string script, string scriptUrl)
        {
            if (script.Trim() == "window.devicePixelRatio")
                return Task.FromResult(new JavascriptResponse { Success = true, Result = Math.Pow(1.2, _zoomLevel) });
            return Task.FromResult(new JavascriptResponse { Success = false, Message = "the CefSharp stand-in runs no script" });
        }

        IBrowserHost IBrowser.GetHost() => this;
        IFrame IBrowser.MainFrame => this;
        bool IFrame.IsMain => true;
        string IFrame.Url => Address;
        void IBrowserHost.Invalidate(PaintElementType type) => Paint();

        private void Paint()
        {
            var handler = RenderHandler;
            if (handler == null || !IsBrowserInitialized || _disposed)
                return;
            int width = _size.Width, height = _size.Height;
            var pixels = new byte[width * height * 4];
            for (var i = 0; i < pixels.Length; i++)
                pixels[i] = 0xFF;
            var pin = GCHandle.Alloc(pixels, GCHandleType.Pinned);
            try
            {
                handler.OnPaint(PaintElementType.View, new Rect(0, 0, width, height), pin.AddrOfPinnedObject(), width, height);
            }
            finally
            {
                pin.Free();
            }
        }

        public void Dispose()
        {
            // Only stops later paints and load events; CefSharp also closes the browser.
            _disposed = true;
        }
    }
}
