/*
 * Renders one online chart object to image bytes for a content request. The connection looks the
 * object up as an image-url object. The navigator's renderer then produces the bytes, which are
 * written to a unique temporary file and read back before the file is deleted. A null navigator, a
 * missing object or any exception while rendering or writing each yields a failure node response
 * instead of throwing.
 */
using System;
using System.IO;
using Garvovex.Printing.Sense.Connection;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Rendering;

namespace Garvovex.Printing.Sense.Contents
{
    internal class ImageContentRequestResolver : OnlineContentRequestResolver<ImageContentNodeRequest>
    {
        /// <summary>
        /// Two minutes, passed to the renderer as its timeout.
        /// </summary>
        public const int RenderTimeoutMsec = 120000;

        public ImageContentRequestResolver(IContentRequest request, ImageContentNodeRequest nodeRequest)
            : base(request, nodeRequest)
        {
        }

        /// <summary>
        /// InnerExecute in the base class calls the overload that reports queue time, which this
        /// class overrides, so this one only throws InvalidOperationException if reached.
        /// </summary>
        protected override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator)
        {
            throw new InvalidOperationException();
        }

        protected override ContentResponse OnlineExecute<TOnlineContentNavigator>(TOnlineContentNavigator contentNavigator, out int queueTime)
        {
            // Set first because the out parameter needs a value on every early return; the
            // renderer overwrites it on success.
            queueTime = 0;
            if (contentNavigator == null)
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId));
            
            var imageUrlObject = contentNavigator.Connection.GetObject(this.NodeRequest.ObjectId) as IImageUrlObject;
            if (imageUrlObject == null)
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId));

            // Builds a path of the form <temp>\Printing\<32 hex digit guid>.<image type name>, so
            // concurrent renders get distinct files.
            var tempFilename = Path.ChangeExtension(Path.Combine(Path.Combine(Path.GetTempPath(), "Printing"), Guid.NewGuid().ToString("N")), NodeRequest.ImageSettings.Type.ToString());
            var singleViewUrl = new UriBuilder(imageUrlObject.GetSingleViewUrl());
            // UriBuilder.Query returns a leading '?' and its setter adds one back, so the '?' is
            // trimmed first; a query a=1 becomes ?a=1&callback=nprinting.
            singleViewUrl.Query = (singleViewUrl.Query + "&callback=nprinting").TrimStart('?');
            // The compression level is clamped to 0..100 before the byte cast, so 150 becomes 100
            // and -5 becomes 0 instead of wrapping; the Filename set here is the path written and
            // read below.
            var renderingContext = new RenderingContext()
            {
                Url = singleViewUrl.ToString(),
                Filename = tempFilename,
                Width = this.NodeRequest.ImageSettings.Width,
                Height = this.NodeRequest.ImageSettings.Height,
                DPI = this.NodeRequest.ImageSettings.DPI,
                Type = this.NodeRequest.ImageSettings.Type,
                Quality = (byte)(this.NodeRequest.ImageSettings.CompressionLevel < 0 ? 0 :
                    this.NodeRequest.ImageSettings.CompressionLevel > 100 ? 100 : this.NodeRequest.ImageSettings.CompressionLevel),
                Timeout = 5000,
                WaitForCallback = true
            };
            var result = false;

            try
            {
                using (var ms = new MemoryStream(contentNavigator.Render.Render(this.NodeRequest.CallContext,
                    imageUrlObject, this.NodeRequest.ImageSettings.DPI, this.NodeRequest.ImageSettings.Width, 
                    this.NodeRequest.ImageSettings.Height, this.NodeRequest.ImageSettings.Type, RenderTimeoutMsec, out queueTime)))
                {
                    // The Printing subfolder may not exist yet; CreateDirectory does nothing if it
                    // does.
                    Directory.CreateDirectory(Path.GetDirectoryName(renderingContext.Filename));
                    using (var fs = File.OpenWrite(renderingContext.Filename))
                    {
                        ms.Position = 0;
                        ms.CopyTo(fs);
                    }
                }

                result = true;
            }
            catch
            {
                // Any exception from rendering or file writing ends here as a plain failure,
                // without the exception attached.
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId));
            }

            if (!result)
                return new ContentResponse(this.NodeRequest, new FailureContentNodeResponse(this.NodeRequest.RequestId));

            // The returned image is the file read back, and the temporary file is removed before
            // the response is built.
            var imageBytes = File.ReadAllBytes(renderingContext.Filename);
            File.Delete(renderingContext.Filename);
            return new ContentResponse(this.NodeRequest, new ImageContentNodeResponse(this.NodeRequest.RequestId, imageBytes));
        }
    }
}
