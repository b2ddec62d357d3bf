using System;

namespace Garvovex.Printing.Rendering
{
    /// <summary>
    /// A browser that runs rendering code against a render context.
    /// </summary>
    public interface IRenderBrowser : IDisposable
    {
        /// <summary>
        /// after how many utilizations should a pooled renderer be disposed and swapped with a new instance
        /// </summary>
        int MaximumRenderers { get; set; }

        /// <summary>
        /// a boolean value indicating whether to reset DPI and zoom to desired when executing the Render method or
        /// maintaining their values.
        /// </summary>
        bool ResetDpiAndZoomOnEachRequest { get; set; }

        /// <summary>
        /// The maximum number of pixels a page may be rendered with horizontally and vertically in a single tab.
        /// </summary>
        long MaxRenderedPixelsPerTab { get; set; }

        /// <summary>
        /// Runs the given rendering code against a render context and returns its result.
        /// </summary>
        /// <param name="renderCode">the rendering code, receiving a token through which the operation may be canceled</param>
        /// <param name="timeout">in milliseconds. -1 for infinite timeout</param>
        T Render<T>(
            Func<IRenderBrowserRenderContext, System.Threading.CancellationToken, T> renderCode,
            int timeout = -1);

        /// <summary>
        /// Shut down the service, dispose of all resources, and wait for the Initialization and Render code to exit.
        /// </summary>
        bool ShutDown(TimeSpan timeout);
    }
}
