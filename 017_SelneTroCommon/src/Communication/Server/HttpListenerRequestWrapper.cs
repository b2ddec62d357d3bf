using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// An HttpListener request; its Url may be replaced (the XRF key check washes the key out of it).
    /// </summary>
    public class HttpListenerRequestWrapper : IHttpListenerRequestWrapper
    {
        private readonly HttpListenerRequest _request;

        public HttpListenerRequestWrapper(HttpListenerRequest request, IHttpListenerContextWrapper context)
        {
            _request = request;
            Context = context;
            // Starts as the listener's Url. RawUrl still reads from the listener, so it keeps
            // anything a later Url change removes.
            Url = request.Url;
        }

        public IHttpListenerContextWrapper Context { get; }
        public Uri Url { get; set; }
        /// <summary>
        /// A new ID for each wrapper, fixed for its whole life.
        /// </summary>
        public Guid RequestID { get; } = Guid.NewGuid();
        public string RawUrl => _request.RawUrl;
        public string HttpMethod => _request.HttpMethod;
        public string ContentType => _request.ContentType;
        /// <summary>
        /// HttpListener gives -1 here when the request declares no length.
        /// </summary>
        public long ContentLength => _request.ContentLength64;
        public Stream InputStream => _request.InputStream;
        public NameValueCollection Headers => _request.Headers;
        public bool IsSecureConnection => _request.IsSecureConnection;
        public NameValueCollection QueryString => _request.QueryString;
        public IPEndPoint RemoteEndPoint => _request.RemoteEndPoint;
        public bool IsWebSocketRequest => _request.IsWebSocketRequest;

        public X509Certificate2 GetClientCertificate() => _request.GetClientCertificate();

        public Task<X509Certificate2> GetClientCertificateAsync() => _request.GetClientCertificateAsync();

        /// <summary>
        /// The context wrapper goes as state, so the callback finds it in AsyncState.
        /// </summary>
        public void BeginGetClientCertificate(AsyncCallback clientCertCallback, IHttpListenerContextWrapper context) => _request.BeginGetClientCertificate(clientCertCallback, context);

        public X509Certificate2 EndGetClientCertificate(IAsyncResult result) => _request.EndGetClientCertificate(result);
    }
}
