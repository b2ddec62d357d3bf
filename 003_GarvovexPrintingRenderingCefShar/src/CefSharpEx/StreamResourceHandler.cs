/*
 * Serves each request from a stream obtained by passing the request's URL to a delegate. A null
 * stream gives 404. A stream is rewound and sent with 200 and a MIME type taken from the URL's
 * extension. Any exception is logged and turned into 500.
 */
using System;
using System.IO;
using CefSharp;
using log4net;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class StreamResourceHandler : ResourceHandler
    {
        readonly Func<string, Stream> _urlToStream;
        private readonly ILog _log;

        public StreamResourceHandler(Func<string, Stream> urlToStream, ILog log)
            : base()
        {
            _log = log;
            _urlToStream = urlToStream;
        }

        public override CefReturnValue ProcessRequestAsync(IRequest request, ICallback callback)
        {
            // map the URL to a stream
            var url = request.Url;
            Stream stream = null;

            try
            {
                stream = _urlToStream(url);
                if (stream == null)
                {
                    StatusCode = 404;
                    Stream = null;
                }
                else
                {
                    // A stream that cannot seek throws when it is rewound, so that request ends as
                    // a 500 response.
                    var mimeType = GetMimeType(Path.GetExtension(request.Url));

                    // Reset the stream position to 0 so the stream can be copied into the underlying unmanaged buffer
                    stream.Position = 0;

                    MimeType = mimeType;
                    StatusCode = (int)System.Net.HttpStatusCode.OK;
                    Stream = stream;
                }
            }
            catch (Exception exception)
            {
                _log.Error(exception.Message);
                StatusCode = (int)System.Net.HttpStatusCode.InternalServerError;
                Stream = null;
            }

            // Continue is signalled on every path, errors included, so no request is left waiting;
            // ContinueAsync reports that the response was completed through the callback.
            callback.Continue();

            return CefReturnValue.ContinueAsync;
        }
    }
}
