/*
 * Reads request or response headers from an IAsyncStream and reports the parsed header set, or an
 * error, through callbacks.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using Communication;

    public interface IHeaderParser
    {
        void ParseResponseHeaders(IAsyncStream targetStream, Action<IHttpResponseHeaders> onComplete, Action<Exception> onError);

        void ParseRequestHeaders(IAsyncStream requestStream, Action<IHttpRequestHeaders> onComplete, Action<Exception> onError);
    }
}
