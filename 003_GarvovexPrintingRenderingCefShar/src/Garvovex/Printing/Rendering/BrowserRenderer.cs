/*
 * Declares the contracts between a rendering driver and the browser engine. IRenderBrowser runs
 * render code, IRenderBrowserRenderContext is what that code drives, IRenderBrowserResourceContext
 * registers URL responses and script objects, and IRenderBrowserPageFrame exposes captured pixels.
 * A driver gets one method for each: configuring the browser, setting up page resources and
 * initializing page rendering. In the CefSharp worker queue, render code receives a render context
 * and a cancellation token, and the context's OutputSize is read once the code returns.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Garvovex.Printing.Rendering
{
    public interface IRenderBrowser : IDisposable
    {
        int MaximumRenderers { get; set; }
        bool ResetDpiAndZoomOnEachRequest { get; set; }
        long MaxRenderedPixelsPerTab { get; set; }

        T Render<T>(Func<IRenderBrowserRenderContext, CancellationToken, T> renderCode, int timeout = -1);
        bool ShutDown(TimeSpan timeout);
    }

    public interface IRenderBrowserRenderContext
    {
        Size RenderingSize { get; }
        /// <summary>
        /// The CefSharp worker queue adds OutputSize width times height to a per-tab total after
        /// each request. When the limit is positive and the total exceeds it, the tab is disposed
        /// and recreated. For example, with a limit of 1,000,000, two 800x800 outputs give
        /// 1,280,000, which triggers a recycle.
        /// </summary>
        Size OutputSize { get; }
        int? Dpi { get; }
        double Zoom { get; }
        
        void SetDesideredOutputSettings(int desideredDpi, Size desideredSize);
        void Load(Uri url);
        TJavaScriptObjectType GetJavaScriptObject<TJavaScriptObjectType>(string objectName)
            where TJavaScriptObjectType : MarshalByRefObject, new();
        void ExecuteJavaScript(string javaScriptCode, CancellationToken? cancellationToken = null);
        object EvaluateJavaScript(string javaScriptCode);
        T EvaluateJavaScript<T>(string javaScriptCode, CancellationToken? cancellationToken = null);
        T EvaluateJavaScript<T>(string javaScriptCode, T defaultResult, CancellationToken? cancellationToken = null,
            bool trapExceptionAndReturnDefault = true);
        void BeginFrameElaboration(Func<IRenderBrowserPageFrame, bool> filterFrame);
        void EndFrameElaboration();
        byte[] TakeFrame(ImageType imageType);
        byte[] TakeFrame(ImageType imageType, out int frameId, CancellationToken? cancellationToken = null);
        bool WaitForAvailableFrame(CancellationToken? cancellationToken = null);
        void ThrashAndRecycle();
        Task<bool> SetCookieAsync(string url, System.Net.Cookie cookie);
        Task<int> DeleteCookieAsync(string url, string name);

        // For debugging purposes
        int LoadingResourceCount();
        int ClearFrames();
    }

    public interface IRenderBrowserResourceContext
    {
        void RegisterUrlResponseContent(Uri url, Stream stream);
        void RegisterUrlResponseFileOrDirectory(Uri url, string path);
        TJavaScriptObjectType RegisterJavaScriptObject<TJavaScriptObjectType>(string objectName)
            where TJavaScriptObjectType : MarshalByRefObject, new();
        void RegisterHandlerByLambda(string urlPrefix, Func<string, Stream> lambda);
    }

    public interface IRenderBrowserPageFrame
    {
        int Width { get; }
        int Height { get; }
        Color this[int x, int y] { get; }
        Bitmap GetBitmap();
    }

    public interface IRenderBrowserDriver
    {
        void ConfigureBrowser(IRenderBrowser browser);
        void InitializePageResources(IRenderBrowserResourceContext page);
        void InitializePageRendering(IRenderBrowserRenderContext page);
    }
}
