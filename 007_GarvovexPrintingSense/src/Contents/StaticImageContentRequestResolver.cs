/*
 * Renders an offline chart snapshot to image bytes through the navigator's renderer, passing the
 * snapshot data, image settings, language and theme. A null navigator or any exception from the
 * renderer becomes a failure node response. Unlike the online image resolver, this one attaches
 * the exception to that failure.
 */
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Requests;
using System;

namespace Garvovex.Printing.Sense.Contents
{
    internal class StaticImageContentRequestResolver : OfflineContentRequestResolver<OfflineChartAsImageContentNodeRequest>
    {
        public const int RenderTimeoutMsec = 120000;

        public StaticImageContentRequestResolver(IContentRequest request, OfflineChartAsImageContentNodeRequest nodeRequest)
            : base(request, nodeRequest)
        {
        }

        /// <summary>
        /// Only the overload with queue time is implemented; this one throws
        /// InvalidOperationException if called.
        /// </summary>
        protected override ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator)
        {
            throw new InvalidOperationException();
        }

        protected override ContentResponse OfflineExecute<TOfflineContentNavigator>(TOfflineContentNavigator contentNavigator, out int queueTime)
        {
            // Set before the null check so the out parameter has a value on the early return.
            queueTime = 0;
            if (contentNavigator == null)
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId));

            try
            {
                var bytes = contentNavigator.Render.RenderOfflineSnapshot(this.NodeRequest.CallContext, this.NodeRequest.SnapshotData, this.NodeRequest.ImageSettings.DPI,
                    this.NodeRequest.ImageSettings.Width, this.NodeRequest.ImageSettings.Height, this.NodeRequest.ImageSettings.Type, this.NodeRequest.LanguageCode,
                    this.NodeRequest.ImageSettings.TransparentBackGround, this.NodeRequest.ThemeName, RenderTimeoutMsec, out queueTime);
                // The rendered bytes go straight into the response, with no temporary file.
                return new ContentResponse(this.NodeRequest, new ImageContentNodeResponse(this.NodeRequest.RequestId, bytes));
            }
            catch (Exception ex)
            {
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId, ex));
            }
        }
    }
}
