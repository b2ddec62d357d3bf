/*
 * Drives one CefTab to render a page as an image at a requested size and DPI. Pushed screenshots
 * are copied into a concurrent queue and signalled through an event. Frame filters registered in
 * BeginFrameElaboration can reject frames before they are captured. TakeFrame keeps only the
 * newest queued bitmap, rescales it to the requested output size and resolution, and encodes it as
 * JPEG or PNG. SetDesideredOutputSettings caps the real rendering DPI and size, sets the browser
 * zoom to match, and leaves CorrectDpiAndResize to scale the result back to the requested
 * dimensions.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using CefSharp;
using Garvovex.Printing.Rendering.CefSharp.CefSharpEx;
using Garvovex.Printing.Rendering.CefSharp.Utils;
using Cookie = CefSharp.Cookie;

namespace Garvovex.Printing.Rendering.CefSharp.Browser
{

    public class CefTabRenderContext : CefTabContext, IRenderBrowserRenderContext
    {
        private const int DefaultDpi = 96;
        private Size _maximumRenderingSize;
        /// <summary>
        /// 480 DPI is the ceiling for the DPI the browser actually renders at; requests above it
        /// are rendered lower and upscaled afterwards.
        /// </summary>
        private const int MaximumRenderingDpi = 5*DefaultDpi;
        private Size _renderingSize;
        private Size _requestedOutputSize;
        private int _renderingDpi;
        private int _requestedOutputDpi;
        private double _renderingZoom;
        private readonly bool _prevStandardScreenshotEnabled;

        /// <summary>
        /// Each entry pairs a frame id with a bitmap the queue owns; whoever dequeues an entry must
        /// dispose its bitmap.
        /// </summary>
        private readonly ConcurrentQueue<Tuple<int, Bitmap>> _screenshots = new ConcurrentQueue<Tuple<int, Bitmap>>();
        private readonly ManualResetEventSlim _screenshotsAvailable = new ManualResetEventSlim();

        /// <summary>
        /// Subscribes to the tab's filter and screenshot events and sets or reads the zoom. It then
        /// saves the tab's StandardScreenshotEnabled value and sets it to false; InnerRelease
        /// restores the saved value.
        /// </summary>
        public CefTabRenderContext(CefTab tab, bool resetDpiAndZoom, Size maxRenderingSize, ICefSharpLoggerFactory logFactory)
            : base(tab, logFactory.GetLog(typeof (CefTabRenderContext)))
        {
            _renderingSize = tab.Size;
            _maximumRenderingSize = maxRenderingSize;
            Tab.FilterScreenshot += TabFilterScreenshotHandler;
            Tab.NewScreenshotEx += NewScreenshotEx;
            if (resetDpiAndZoom)
            {
                SetDpiAndZoom(DefaultDpi);
            }
            else
            {
                ReadDpiAndZoom();
            }
            _prevStandardScreenshotEnabled = Tab.StandardScreenshotEnabled;
            Tab.StandardScreenshotEnabled = false;
        }
        private delegate void Filter(BitmapInfoEx bitmapInfo, ref bool accept);

        private event Func<IRenderBrowserPageFrame, bool> FilterFrame;

        /// <summary>
        /// The delegate is copied before the lock is taken. Filters run in invocation order, and
        /// the first one that returns false sets Accept to false and stops the loop. If no filter
        /// is registered, Accept is left untouched.
        /// </summary>
        private void TabFilterScreenshotHandler(object sender, FilterScreenshotEventArgs e)
        {
           var filterFrame = FilterFrame;
           lock (DisposeLock)
            {
                if (filterFrame == null) return;
                using (var bitmapInfo = new BitmapInfoEx(e.ScreenshotInfo))
                {
                    foreach (var filter in filterFrame.GetInvocationList().OfType<Func<IRenderBrowserPageFrame, bool>>())
                    {
                        e.Accept = filter(bitmapInfo);
                        if (!e.Accept) 
                        {
                            Log.DebugFormat("Frame {0} excluded", e.FrameId);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Filters and queued frames are cleared before the tab events are unhooked. This runs
        /// inside base Release before Tab is set to null, which is why Tab can still be used here.
        /// </summary>
        protected override void InnerRelease()
        {
            ClearFilters();

            var browserParent = this as IRenderBrowserRenderContext;
            browserParent.ClearFrames();
            base.InnerRelease();
            Tab.FilterScreenshot -= TabFilterScreenshotHandler;
            Tab.NewScreenshotEx -= NewScreenshotEx;
            Tab.StandardScreenshotEnabled = _prevStandardScreenshotEnabled;
            _screenshotsAvailable.Dispose();
        }

        /// <summary>
        /// Each delegate is removed one by one, and then the event is set to null outright.
        /// </summary>
        private void ClearFilters()
        {
            if (FilterFrame != null)
            {
                var invocations = FilterFrame.GetInvocationList();
                foreach (var filter in invocations)
                {
                    FilterFrame -= (Func<IRenderBrowserPageFrame, bool>) filter;
                }
            }
            FilterFrame = null;
        }

        /// <summary>
        /// The count is taken before draining. Every dequeued bitmap is disposed, the availability
        /// event is reset, and the tab's request counter is reset too.
        /// </summary>
        int IRenderBrowserRenderContext.ClearFrames()
        {
            int cleared = _screenshots.Count();
            Tuple<int, Bitmap> d;
            while (_screenshots.TryDequeue(out d))
            {
                d.Item2.Dispose();
            }
            _screenshotsAvailable.Reset();
            Tab.ResetRequestCounter();
            return cleared;

        }

        /// <summary>
        /// The event's bitmap is copied, so the queued Bitmap belongs to this class and does not
        /// depend on the event argument.
        /// </summary>
        private void NewScreenshotEx(object sender, NewScreenshotExEventArgs args)
        {
            _screenshots.Enqueue(new Tuple<int, Bitmap>(args.FrameId, new Bitmap(args.Screenshot)));
            _screenshotsAvailable.Set();
        }

        /// <summary>
        /// When waitForAvailable is set, this polls every millisecond until a frame arrives or the
        /// token is cancelled. It then drains the rest of the queue, disposing each older bitmap so
        /// that only the latest remains. With nothing queued and no waiting, it returns null and
        /// frameId 0.
        /// </summary>
        private Bitmap TakeScreenshot(bool waitForAvailable, out int frameId, CancellationToken cancellationToken)
        {
            Tuple<int, Bitmap> newest;
            while (!_screenshots.TryDequeue(out newest) && waitForAvailable)
            {
                cancellationToken.ThrowIfCancellationRequested();
                Thread.Sleep(1);
            }

            Tuple<int, Bitmap> d;
            while (_screenshots.TryDequeue(out d))
            {
                cancellationToken.ThrowIfCancellationRequested();
                newest.Item2.Dispose();
                newest = d;
            }
            if (newest != null)
            {
                frameId = newest.Item1;
                return newest.Item2;
            }
            frameId = 0;
            return null;

        }

        /// <summary>
        /// This always returns a new bitmap, so the caller must dispose both the input and the
        /// result.
        /// </summary>
        private Bitmap CorrectDpiAndResize(Bitmap bitmap)
        {
            // Any size mismatch takes this path. The requested output size and DPI are then the
            // sole target, and the source resolution is ignored. Example: rendered at 1600x800 for
            // a 2000x1000 request at 600 DPI, the image is redrawn at 2000x1000 and tagged 600
            // DPI.
            if (bitmap.Width != _requestedOutputSize.Width || bitmap.Height != _requestedOutputSize.Height)
            {
                //CEF doesn't accept target size for screenshot so we downscale
                Log.DebugFormat("Downscaling screenshot from {0}:{1} to {2}:{3}", bitmap.Width, bitmap.Height,
                    _requestedOutputSize.Width, _requestedOutputSize.Height);
                var result = new Bitmap(_requestedOutputSize.Width, _requestedOutputSize.Height, bitmap.PixelFormat);
                using (var graphics = Graphics.FromImage(result))
                {
                    graphics.InterpolationMode = InterpolationMode.High;
                    graphics.CompositingQuality = CompositingQuality.HighQuality;
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    graphics.DrawImage(bitmap,
                        new Rectangle(0, 0, _requestedOutputSize.Width, _requestedOutputSize.Height));
                }
                result.SetResolution(_requestedOutputDpi, _requestedOutputDpi);
                return result;
            }

            // The size already matches here, so only the DPI tag may need changing.
            var originalDpi = new Size((int) Math.Round(bitmap.HorizontalResolution),
                (int) Math.Round(bitmap.VerticalResolution));
            if (originalDpi.Width == _requestedOutputDpi && originalDpi.Height == _requestedOutputDpi)
            {
                return new Bitmap(bitmap);
            }
            Log.DebugFormat("Correcting screenshot dpi from {0}:{1} to {2}:{2} dpi", originalDpi.Width, originalDpi.Height, _requestedOutputDpi);
            Bitmap dpiFixedBitmap;
            if (originalDpi.Width == originalDpi.Height)
            {
                dpiFixedBitmap = new Bitmap(bitmap); //dpi correct
            }
            else
            {
                //Unsupported situation
                //Resize the image and correct dpi
                float avgDpi = Math.Min(bitmap.VerticalResolution, bitmap.HorizontalResolution);
                // Each axis is scaled to the lower of the two resolutions. Example: 2000 px wide
                // at 144 DPI horizontally and 96 DPI vertically gives 2000/144*96 = 1333 px wide,
                // while the height stays the same.
                var newWidth = (int) (bitmap.Width/bitmap.HorizontalResolution*avgDpi);
                var newHeight = (int) (bitmap.Height/bitmap.VerticalResolution*avgDpi);
                Log.DebugFormat("Downscaling screenshot from {0}:{1} to {2}:{3}", bitmap.Width, bitmap.Height,
                    newWidth, newHeight);
                dpiFixedBitmap = new Bitmap(bitmap, newWidth, newHeight);
            }

            dpiFixedBitmap.SetResolution(_requestedOutputDpi, _requestedOutputDpi);
            return dpiFixedBitmap;
        }

        /// <summary>
        /// Returns null when no frame is available; otherwise it returns the encoded bytes of the
        /// newest frame after DPI and size correction.
        /// </summary>
        private byte[] InnerTakeFrame(ImageType imageType, out int frameId, CancellationToken cancellationToken, bool waitForAvailable = true)
        {
            if (imageType != ImageType.Jpeg && imageType != ImageType.Png)
                throw new ArgumentException("Invalid image type", "imageType");
            cancellationToken.ThrowIfCancellationRequested();

            var format = imageType == ImageType.Jpeg ? ImageFormat.Jpeg : ImageFormat.Png;
            
            byte[] result;
            using (var ms = new MemoryStream())
            {
                using (Bitmap screenshot = TakeScreenshot(waitForAvailable, out frameId, cancellationToken))
                {
                    if (screenshot == null) return null;
                    using (var dpiFixed = CorrectDpiAndResize(screenshot))
                    {
                        if (imageType == ImageType.Jpeg)
                        {
                            // JPEG is saved through an explicit encoder so that quality can be
                            // fixed at 90; PNG uses the default save.
                            var jpegEncoder = ImageCodecInfo.GetImageEncoders().First(e => e.FormatID == format.Guid);
                            var encoderParams = new EncoderParameters { Param = new[] { new EncoderParameter(Encoder.Quality, 90L) } };
                            dpiFixed.Save(ms, jpegEncoder, encoderParams);
                        }
                        else
                        {
                            dpiFixed.Save(ms, format);
                        }
                    }
                }
                result = ms.ToArray();

            }
            return result;
        }

        void IRenderBrowserRenderContext.Load(Uri url)
        {
            var urlstring = url.ToString();
            Tab.LoadUrl(urlstring);
        }

        T IRenderBrowserRenderContext.GetJavaScriptObject<T>(string objectName)
        {
            return (T) Tab.GetJsObject(typeof (T), objectName);
        }

        /// <summary>
        /// The defaultResult argument is not passed on; the tab evaluation uses the token, or None
        /// when the token is null.
        /// </summary>
        private T EvaluateJavaScript<T>(string javaScriptCode, T defaultResult, CancellationToken? cancellationToken)
        {
            return Tab.EvaluateJavaScript<T>(javaScriptCode, cancellationToken ?? CancellationToken.None);
        }

        /// <summary>
        /// With no token this goes through the tab's ExecuteJavaScript; with a token it goes
        /// through EvaluateJavaScript so that the token is passed along.
        /// </summary>
        void IRenderBrowserRenderContext.ExecuteJavaScript(string javaScriptCode, CancellationToken? cancellationToken)
        {
            if (cancellationToken == null)
            {
                Tab.ExecuteJavaScript(javaScriptCode);
                return;

            }
            Tab.EvaluateJavaScript(javaScriptCode, cancellationToken);
        }

        object IRenderBrowserRenderContext.EvaluateJavaScript(string javaScriptCode)
        {
            return EvaluateJavaScript<object>(javaScriptCode, null, null);
        }

        T IRenderBrowserRenderContext.EvaluateJavaScript<T>(string javaScriptCode, CancellationToken? cancellationToken)
        {
            return EvaluateJavaScript<T>(javaScriptCode, default(T), cancellationToken);
        }

        /// <summary>
        /// Any exception is rethrown unless trapExceptionAndReturnDefault is true, in which case
        /// defaultResult is returned instead.
        /// </summary>
        T IRenderBrowserRenderContext.EvaluateJavaScript<T>(string javaScriptCode, T defaultResult, CancellationToken? cancellationToken, bool trapExceptionAndReturnDefault)
        {
            try
            {
                return EvaluateJavaScript<T>(javaScriptCode, defaultResult, cancellationToken);
            }
            catch (Exception)
            {
                if (!trapExceptionAndReturnDefault) throw;
                return defaultResult;
            }
        }

        /// <summary>
        /// Frames already queued are discarded after the filter is added, so later captures come
        /// only from frames that passed the new filter.
        /// </summary>
        void IRenderBrowserRenderContext.BeginFrameElaboration(Func<IRenderBrowserPageFrame, bool> filterFrame)
        {
            if (filterFrame != null)
            {
                FilterFrame += filterFrame;
            }

            ((IRenderBrowserRenderContext) this).ClearFrames();
        }

        /// <summary>
        /// Only the filters are removed; any frames still queued stay available to TakeFrame.
        /// </summary>
        void IRenderBrowserRenderContext.EndFrameElaboration()
        {
            ClearFilters();
        }

        byte[] IRenderBrowserRenderContext.TakeFrame(ImageType imageType)
        {
            int frameId;
            return InnerTakeFrame(imageType, out frameId, CancellationToken.None, true);
        }

        byte[] IRenderBrowserRenderContext.TakeFrame(ImageType imageType, out int frameId, CancellationToken? cancellationToken)
        {
            return InnerTakeFrame(imageType, out frameId, cancellationToken ?? CancellationToken.None);
        }

        /// <summary>
        /// The event is reset only after an empty check, and the count is checked again on each 10
        /// ms wait, so a frame queued between the check and the reset is still seen. Cancellation
        /// throws rather than returning false.
        /// </summary>
        bool IRenderBrowserRenderContext.WaitForAvailableFrame(CancellationToken? cancellationToken)
        {
            if (_screenshots.Count > 0)
            {
                return true;
            }
            _screenshotsAvailable.Reset();
            do
            {
                if (_screenshots.Count > 0)
                {
                    return true;
                }
                if (cancellationToken != null)
                {
                    cancellationToken.Value.ThrowIfCancellationRequested();
                }
            } while (!_screenshotsAvailable.Wait(10, cancellationToken ?? CancellationToken.None));
            return _screenshots.Count > 0;
        }

        void IRenderBrowserRenderContext.ThrashAndRecycle()
        {
            Tab.Close();
        }

        public int LoadingResourceCount()
        {
            return Tab.LoadingResourceCount();
        }

        Size IRenderBrowserRenderContext.RenderingSize
        {
            get { return _renderingSize; }
        }

        Size IRenderBrowserRenderContext.OutputSize
        {
            get { return _requestedOutputSize; }
        }

        int? IRenderBrowserRenderContext.Dpi
        {
            get { return _renderingDpi; }
        }

        double IRenderBrowserRenderContext.Zoom
        {
            get { return _renderingZoom; }
        }

        /// <summary>
        /// The requested values are stored as the output target, while the rendering values may be
        /// smaller. Example with a 4000x4000 maximum: 600 DPI at 2000x1000 gives ratios of 0.8 for
        /// DPI, 2 for width and 4 for height. The ratio used is 0.8, so rendering runs at 480 DPI
        /// and 1600x800, and CorrectDpiAndResize scales the result back up to 2000x1000.
        /// </summary>
        void IRenderBrowserRenderContext.SetDesideredOutputSettings(int desideredOutputDpi, Size desideredOutputSize)
        {
            if (desideredOutputDpi < 1)
            {
                throw new ArgumentException("Invalid dpi", "desideredOutputDpi");
            }
            if (desideredOutputSize.Width < 1)
            {
                throw new ArgumentException("Invalid width");
            }
            if (desideredOutputSize.Height < 1)
            {
                throw new ArgumentException("Invalid height");
            }

            //Ensure that final image size will not out of memory
            if (desideredOutputDpi <= MaximumRenderingDpi && desideredOutputSize.Width <= _maximumRenderingSize.Width &&
                desideredOutputSize.Height <= _maximumRenderingSize.Height)
            {
                //Dpi and size are within acceptable limits, we use them as they are                
                _renderingDpi = desideredOutputDpi;
                _renderingSize = desideredOutputSize;                
            }
            else
            {
                //We have to decrese image size so we downscale it
                double dpiRatio = MaximumRenderingDpi/(double) desideredOutputDpi;
                double widthRatio = _maximumRenderingSize.Width/(double) desideredOutputSize.Width;
                double heightRatio = _maximumRenderingSize.Height/(double) desideredOutputSize.Height;
                double ratio = Math.Min(dpiRatio, Math.Min(widthRatio, heightRatio));
                // The DPI is truncated to an integer before the size ratio is derived from it, so
                // the size and DPI stay in exact proportion.
                _renderingDpi = (int) Math.Truncate(desideredOutputDpi*ratio);

                //Using actual dpi instead of ratio to avoid floating points errors
                double actualRatio = _renderingDpi/(double) desideredOutputDpi;
                _renderingSize = new Size((int) (desideredOutputSize.Width*actualRatio),
                    (int) (desideredOutputSize.Height*actualRatio));
            }

            // _renderingDpi is already set to the target at this point, which keeps SetDpiAndZoom
            // from throwing when the measured zoom differs and lets it compute a coefficient
            // instead.
            SetDpiAndZoom(_renderingDpi);
            Tab.Size = _renderingSize;
            _requestedOutputDpi = desideredOutputDpi;
            _requestedOutputSize = desideredOutputSize;
        }

        Task<bool> IRenderBrowserRenderContext.SetCookieAsync(string url, System.Net.Cookie cookie)
        {
            // Before the new value is written, the URL's existing cookies, including HttpOnly
            // ones, are visited with a CookieRemover.
            var remover = new CookieRemover(); 
            Tab.RequestContext.GetCookieManager(null).VisitUrlCookies(url, true, remover);
           
            // System.Net.Cookie fields are mapped one to one onto the CefSharp cookie, with
            // TimeStamp used as the creation time.
            var cefCookie = new Cookie
            {
                Creation = cookie.TimeStamp,
                Domain = cookie.Domain,
                Expires = cookie.Expires,
                HttpOnly = cookie.HttpOnly,
                Name = cookie.Name,
                Path = cookie.Path,
                Secure = cookie.Secure,
                Value = cookie.Value
            };
            return Tab.RequestContext.GetCookieManager(null).SetCookieAsync(url, cefCookie);
        }

        Task<int> IRenderBrowserRenderContext.DeleteCookieAsync(string url, string name)
        {
            return Tab.RequestContext.GetCookieManager(null).DeleteCookiesAsync(url, name);
        }

        //It looks like SetZoomLevel is asynchronous because it doesn't immediately change dpi
        //so this function does the work of changing dpi and making sure that it is set
        private void SetDpiAndZoom(int? dpi)
        {
            int actualDpi = dpi ?? DefaultDpi;
            const double powerBase = 1.2;
            var coefficient = 1.0;
            var zoomLevel = Math.Log((double) actualDpi/(double) Tab.DPI, powerBase);
            Tab.SetZoomLevel(zoomLevel);

            //This piece of code attempt to know if dpi and zoom where correctly changed
            //several attempts happened while in the end I found this solution, it doesn't look brilliant
            //but it works as expected
            var actualZoom = Tab.EvaluateJavaScript<double>("window.devicePixelRatio");
            // The measured devicePixelRatio is converted back to a zoom level and compared with
            // the tolerance passed in. On a mismatch this throws, unless _renderingDpi already
            // equals the target. In that case the coefficient records the measured ratio divided
            // by the expected ratio.
            if (!DoubleHelper.AlmostEquals(Math.Log(actualZoom, powerBase), zoomLevel, 32))
            {
                //This could seem strange but the number I devide by to obtain DefaultDpi from TabDpi is 1 but could be a different 
                //number expecially after a test where Chromium dpi setting was modified. If I don't do this if one test execute setDpiAndZoom
                //to test that dpi is configurable subsequent tests fails. This because chromium settings are modified browsewide meaning that
                //all instances of Chromium are affected
                if (_renderingDpi != actualDpi)
                {
                    throw new ArgumentOutOfRangeException("dpi");
                }
                coefficient = actualZoom / (actualDpi / (double)Tab.DPI);
            }

            _renderingDpi = actualDpi;
            _renderingZoom = coefficient;
        }

        /// <summary>
        /// The tab is left as it is and its current devicePixelRatio and DPI are simply recorded.
        /// </summary>
        private void ReadDpiAndZoom()
        {
            _renderingZoom = Tab.EvaluateJavaScript<double>("window.devicePixelRatio");
            _renderingDpi = Tab.DPI;
        }
    }
}
