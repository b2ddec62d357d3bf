/*
 * Internal, disposable per-request context. It combines the raw URL, HTTP method, user header,
 * secure-connection, duplicatable and IsXrfKeyOk flags with access to the response and recording.
 * It serves a request through a request handler and can try to copy its response into a duplicated
 * request.
 */
using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Communication.Server
{
    internal interface IHttpListenerRequestContext : IDisposable
    {
        bool IsXrfKeyOk { get; set; }
        string RawUrl { get; }
        bool IsSecureConnection { get; }
        bool IsDuplicatable { get; }
        IHttpRecording Recording { get; }
        ContextState State { get; }
        IHttpListenerResponseWrapper Response { get; }
        string HttpMethod { get; }
        string UserHeader { get; }
        /// <summary>
        /// Status code, description, body and exception are all optional and default to null. The
        /// return type is the context interface, so calls can be chained.
        /// </summary>
        IHttpListenerRequestContext SetState(ContextState contextState, HttpStatusCode? statusCode = null,
            string statusDescription = null, string responseBody = null, Exception exception = null);
        void ActivateRecording(StreamRecording streamRecording);
        X509Certificate2 GetClientCertificate();
        void HandleRequest(IRequestHandler requestHandler);
        bool TryCopyResponse(IHttpListenerRequestContext duplicatedRequest);
    }
}
