/*
 * Callback-style asynchronous web client: every download or upload reports either the payload to a
 * success callback or an exception to an exception callback. Encoding and Headers configure calls,
 * while LatestRequest and LatestResponse expose the last exchange.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace SelneTro.Common.Communication
{
    public interface IAsyncWebClient
    {
        void DownloadStringAsync(Uri uri, Action<string> successCallback, Action<Exception> exceptionCallback);
        void DownloadDataAsync(Uri uri, Action<byte[]> successCallback, Action<Exception> exceptionCallback);
        void UploadStringAsync(Uri uri, string method, string data, Action<string> successCallback,
            Action<Exception> exceptionCallback);
        void UploadDataAsync(Uri uri, string method, byte[] data, Action<byte[]> successCallback,
            Action<Exception> exceptionCallback);
        void UploadStreamAsync(Uri uri, string method, Stream dataStream, Action<byte[]> successCallback,
            Action<Exception> exceptionCallback);

        Encoding Encoding { get; set; }
        WebHeaderCollection Headers { get; }

        /// <summary>
        /// RestResponse copies method, URI, headers and status from these two properties when built
        /// from an async client.
        /// </summary>
        IWebClientRequest LatestRequest { get; }
        IWebClientResponse LatestResponse { get; }
    }

    public interface IWebClientRequest
    {
        string Method { get; }
        Uri Uri { get; }
        WebHeaderCollection Headers { get; }
    }

    public interface IWebClientResponse
    {
        HttpStatusCode StatusCode { get; }
        string StatusDescription { get; }
        WebHeaderCollection Headers { get; }
    }
}
