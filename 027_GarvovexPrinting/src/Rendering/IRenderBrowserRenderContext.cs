using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Headers = System.Collections.Generic.Dictionary<string, string>;

namespace Garvovex.Printing.Rendering
{
    /// <summary>
    /// This interface gives rendering code access to the page being rendered.
    /// </summary>
    public interface IRenderBrowserRenderContext
    {
        /// <summary>
        /// The size of the webpage being rendered.
        /// </summary>
        System.Drawing.Size RenderingSize { get; }

        /// <summary>
        /// The size of the generated image.
        /// </summary>
        System.Drawing.Size OutputSize { get; }

        /// <summary>
        /// The target DPI of the rendering output.
        /// </summary>
        int? Dpi { get; }

        /// <summary>
        /// The target zoom of the rendering output
        /// </summary>
        double Zoom { get; } 

        /// <summary>
        /// Set the desired output image settings in terms of DPI and physical size of the viewport.
        /// </summary>
        void SetDesideredOutputSettings(int desideredDpi, System.Drawing.Size desideredSize);

        /// <summary>
        /// This method will load synchronously a page.
        /// </summary>
        void Load(Uri url);

        /// <summary>
        /// Get a reference a particular JavaScript Object. TJavaScriptObjectType must derive from MarshalByRefObject
        /// and have a default empty constructor.
        /// </summary>
        TJavaScriptObjectType GetJavaScriptObject<TJavaScriptObjectType>(string objectName)
            where TJavaScriptObjectType : MarshalByRefObject, new();

        /// <summary>
        /// Execute some JavaScript remaining synchronous
        /// </summary>
        void ExecuteJavaScript(
            string javaScriptCode,
            CancellationToken? cancellationToken = null);

        /// <summary>
        /// Execute the specified JavaScript, evaluating a return value.
        /// </summary>
        object EvaluateJavaScript(string javaScriptCode);

        /// <summary>
        /// Same as above, but the retrieved value is returned as T.
        /// </summary>
        T EvaluateJavaScript<T>(string javaScriptCode, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Same as above but allow a default value.
        /// </summary>
        T EvaluateJavaScript<T>(
            string javaScriptCode,
            T defaultResult,
            CancellationToken? cancellationToken = null,
            bool trapExceptionAndReturnDefault = true);

        /// <summary>
        /// Start recording all frames with the given filter
        /// </summary>
        void BeginFrameElaboration(Func<IRenderBrowserPageFrame, bool> filterFrame);

        /// <summary>
        /// Stop recording frames.
        /// </summary>
        void EndFrameElaboration();

        /// <summary>
        /// Take a frame encoded as the given image type.
        /// </summary>
        byte[] TakeFrame(ImageType imageType);

        /// <summary>
        /// Wait for a frame to be avaiable that match the filter criteria and extract the first one.
        /// </summary>
        byte[] TakeFrame(ImageType imageType, out int frameId, CancellationToken? cancellationToken = null);

        /// <summary>
        /// Wait for available frames.
        /// </summary>
        bool WaitForAvailableFrame(CancellationToken? cancellationToken = null);

        /// <summary>
        /// This function lets the render code request a recycle of the browser.
        /// </summary>
        void ThrashAndRecycle();


        /// <summary>
        /// This method sets a cookie and return a boolean value indicating whether the operation was successfull.
        /// </summary>
        Task<bool> SetCookieAsync(string url, System.Net.Cookie cookie);

        /// <summary>
        /// This method deletes a cookie.
        /// </summary>
        Task<int> DeleteCookieAsync(string url, string name);

        /// <summary>
        /// Get the number of currently loading resources
        /// </summary>
        int LoadingResourceCount();

        /// <summary>
        /// Clear accumulated frames and return the previously available number of frames
        /// </summary>
        int ClearFrames();
    }
}
