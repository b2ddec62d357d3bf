/*
 * Disposable wrapper over an HTTP response: status, headers, content type and length, and an
 * output stream. It adds separate log status, message and error fields, and can record output,
 * copy from another response and close.
 */
using System;
using System.IO;
using System.Net;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpListenerResponseWrapper : IDisposable
    {
        Version ProtocolVersion { get; set; }
        WebHeaderCollection Headers { get; }
        int StatusCode { get; set; }
        string StatusDescription { get; set; }
        long ContentLength64 { get; set; }
        string ContentType { get; set; }
        Stream OutputStream { get; }
        int LogStatusCode { get; set; }
        string LogStatusMessage { get; set; }
        string LogErrorParameters { get; set; }
        void ActivateRecording(StreamRecording streamRecording);
        /// <summary>
        /// The parameter is the concrete HttpListenerResponseWrapper class, not this interface.
        /// </summary>
        void CopyFrom(HttpListenerResponseWrapper sourceResponse);
        void Close();
    }
}
