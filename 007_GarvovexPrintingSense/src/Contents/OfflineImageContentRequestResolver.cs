/*
 * Renders an offline chart snapshot to image data for one node request and wraps that data in a
 * content response. The render settings come from the request's image settings, language and
 * theme, with a fixed timeout. The renderer also reports how long the job was queued.
 */
using System;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Mashup;
using Garvovex.Printing.Sense.Requests;

namespace Garvovex.Printing.Sense.Contents
{
    class OfflineImageContentRequestResolver : OfflineContentRequestResolver<OfflineChartAsImageContentNodeRequest>
    {
        public const int RenderTimeoutMsec = 120000; // two mins for rendering an image

        public OfflineImageContentRequestResolver(IContentRequest request, OfflineChartAsImageContentNodeRequest nodeRequest) : base(request, nodeRequest)
        {
        }

        /// <summary>
        /// Only the timed overload below renders; this untimed one throws whenever it is reached.
        /// </summary>
        protected override ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator)
        {
            throw new InvalidOperationException();
        }

        protected override ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator, out int queueTime)
        {
            queueTime = 0;
            // A missing navigator yields a failure response with zero queue time instead of an
            // exception.
            if (contentNavigator == null)
                return new ContentResponse(NodeRequest, new FailureContentNodeResponse(NodeRequest));

            try
            {
                var imagedata = contentNavigator.Render.RenderOfflineSnapshot(new OfflineRenderParams
                {
                    CallContext = NodeRequest.CallContext,
                    SnapshotData = NodeRequest.SnapshotData,
                    Dpi = NodeRequest.ImageSettings.DPI,
                    Width = NodeRequest.ImageSettings.Width,
                    Height = NodeRequest.ImageSettings.Height,
                    ImageType = NodeRequest.ImageSettings.Type,
                    LanguageCode = NodeRequest.LanguageCode,
                    TransparentBackground = NodeRequest.ImageSettings.TransparentBackGround,
                    ThemeName = NodeRequest.ThemeName,
                    TimeoutMsec = RenderTimeoutMsec,
                }, out queueTime);

                return new ContentResponse(NodeRequest, new ImageContentNodeResponse(NodeRequest, imagedata));
            }
            catch (Exception e)
            {
                // Render errors become a failure response that carries the exception, so they
                // reach callers as a response rather than as a thrown error.
                return new ContentResponse(NodeRequest, new FailureContentNodeResponse(NodeRequest, e));
            }

        }
    }
}
