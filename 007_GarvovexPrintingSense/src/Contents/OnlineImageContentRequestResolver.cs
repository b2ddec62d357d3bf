/*
 * Resolves a chart-as-image node request by asking the navigator's renderer to draw the chart
 * online. It wraps the returned bytes in an image response. It overrides the overload that reports
 * queue time, so the renderer's queue figure reaches the base class timing. The plain overload is
 * not supported and throws. A null navigator and any render exception become failure responses, so
 * callers receive a response rather than an exception.
 */
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Mashup;
using Garvovex.Printing.Sense.Requests;
using System;

namespace Garvovex.Printing.Sense.Contents
{
    internal class OnlineImageContentRequestResolver : BaseContentRequestResolver<OnlineChartAsImageContentNodeRequest>
    {
        /// <summary>
        /// Every render call receives a 120-second timeout and a 10-second session time-to-live.
        /// </summary>
        public const int RenderTimeoutMsec = 120 * 1000;
        public const int SessionTTLSecs = 10;

        public OnlineImageContentRequestResolver(IContentRequest request, OnlineChartAsImageContentNodeRequest nodeRequest)
                        : base(request, nodeRequest)
        {
        }

        /// <summary>
        /// The base class calls the overload with the out parameter, and this class overrides that
        /// overload, so this one is bypassed on that path.
        /// </summary>
        protected override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator)
        {
            throw new InvalidOperationException();
        }

        protected override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator,
            out int queueTime)
        {
            // The out parameter is assigned before the null check, so it holds a value on the
            // early failure return.
            queueTime = 0;
            if (contentNavigator == null)
            {
                return new ContentResponse(NodeRequest,
                    new FailureContentNodeResponse(NodeRequest));
            }

            try
            {
                // Each render gets a fresh identity: a GUID formatted with "N", which gives 32 hex
                // digits and no hyphens. The renderer reports how long the request was queued
                // through queueTime.
                var imageBytes = contentNavigator.Render.RenderOnline(
                    new OnlineRenderParams
                    {
                        CallContext = NodeRequest.CallContext,
                        EngineUrl = NodeRequest.EngineUrl,
                        AppId = NodeRequest.AppId,
                        Identity = Guid.NewGuid().ToString("N"),
                        Id = NodeRequest.Id,
                        Type = NodeRequest.Type,
                        JsOpts = NodeRequest.JsOpts,
                        Dpi = NodeRequest.ImageSettings.DPI,
                        Width = NodeRequest.ImageSettings.Width,
                        Height = NodeRequest.ImageSettings.Height,
                        Zoom = NodeRequest.ImageSettings.Zoom,
                        ImageType = NodeRequest.ImageSettings.Type,
                        SessionTTLSecs = SessionTTLSecs,
                        TimeoutMsec = RenderTimeoutMsec
                    }, out queueTime);

                return new ContentResponse(NodeRequest,
                    new ImageContentNodeResponse(NodeRequest, imageBytes));
            }
            catch (Exception ex)
            {
                // The exception travels inside the failure response, so it is not rethrown to the
                // caller.
                return new ContentResponse(NodeRequest,
                    new FailureContentNodeResponse(NodeRequest, ex));
            }
        }
    }
}
