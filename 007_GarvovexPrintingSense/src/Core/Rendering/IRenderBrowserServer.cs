/*
 * Contract for running caller callbacks against a browser page with a cancellation token and
 * optional timeout, plus tuning of idle renderer count and per-tab pixel limit.
 */
using System;
using System.Threading;

namespace Garvovex.Printing.Sense.Core.Rendering
{
    public interface IRenderBrowserServer
    {
        void Render(Action<IRenderBrowserPage, CancellationToken> renderCode, int timeout = -1);
        T Render<T>(Func<IRenderBrowserPage, CancellationToken, T> renderCode, int timeout = -1);
        void SetIdleRenderers(int desiredRenderers);
        int MaxRenderedPixelsPerTab { get; set; }
    }
}
