/*
 * Wrapper over an HTTP listener request that exposes URL data, method, content details, body
 * stream, headers, query string, remote endpoint and a request ID. Unlike RawUrl, Url is settable.
 */
using System;
using System.Collections.Specialized;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpListenerRequestWrapper
    {
        IHttpListenerContextWrapper Context { get; }
        Uri Url { get; set; }
        string RawUrl { get; }
        string HttpMethod { get; }
        string ContentType { get; }
        long ContentLength { get; }
        System.IO.Stream InputStream { get; }
        NameValueCollection Headers { get; }
        Guid RequestID { get; }
        bool IsSecureConnection { get; }
        NameValueCollection QueryString { get; }
        IPEndPoint RemoteEndPoint { get; }
        bool IsWebSocketRequest { get; }
        X509Certificate2 GetClientCertificate();
        Task<X509Certificate2> GetClientCertificateAsync();
        /// <summary>
        /// This Begin/End pair follows the asynchronous programming model. Pass a callback, then
        /// call EndGetClientCertificate with its IAsyncResult to obtain the certificate.
        /// </summary>
        void BeginGetClientCertificate(AsyncCallback clientCertCallback, IHttpListenerContextWrapper context);
        X509Certificate2 EndGetClientCertificate(IAsyncResult result);
    }
}
