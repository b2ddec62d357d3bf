/*
 * Wraps an HTTP web request with settable method, redirect, credential and certificate-validation
 * options, and fetches the response headers through the Begin/End async pattern.
 */
namespace SelneTro.Communication.Communication.WebSocketProtocol
{
    using System;
    using System.Net;

    public interface IWebRequestWrapper
    {
        string Method { get; set; }

        bool AllowAutoRedirect { get; set; }

        bool UseDefaultCredentials { get; set; }

        bool CertificateValidation { get; set; }

        ICredentials Credentials { get; set; }

        IAsyncResult BeginGetResponse(AsyncCallback callback, object state);

        WebHeaderCollection EndGetResponseHeaders(IAsyncResult asyncObject);
    }
}
