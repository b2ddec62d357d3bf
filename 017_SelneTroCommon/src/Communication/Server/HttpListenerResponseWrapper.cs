using System;
using System.IO;
using System.Net;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// An HttpListener response whose output can be recorded, so a duplicate request can be
    /// answered with a copy of it.
    /// </summary>
    public class HttpListenerResponseWrapper : IHttpListenerResponseWrapper
    {
        private readonly HttpListenerResponse _response;
        /// <summary>
        /// All output passes through the recorder, so CopyFrom can replay what was written.
        /// </summary>
        private readonly StreamRecorder _outputStream;

        public HttpListenerResponseWrapper(HttpListenerResponse response)
        {
            _response = response;
            _outputStream = new StreamRecorder(response.OutputStream);
        }

        public Version ProtocolVersion { get => _response.ProtocolVersion; set => _response.ProtocolVersion = value; }
        public WebHeaderCollection Headers => _response.Headers;
        public int StatusCode { get => _response.StatusCode; set => _response.StatusCode = value; }
        public string StatusDescription { get => _response.StatusDescription; set => _response.StatusDescription = value; }
        public long ContentLength64 { get => _response.ContentLength64; set => _response.ContentLength64 = value; }
        public string ContentType { get => _response.ContentType; set => _response.ContentType = value; }
        public Stream OutputStream => _outputStream;
        public int LogStatusCode { get; set; }
        public string LogStatusMessage { get; set; }
        public string LogErrorParameters { get; set; }

        public void ActivateRecording(StreamRecording streamRecording) => _outputStream.ActivateRecording(streamRecording);

        /// <summary>
        /// Takes the concrete type because it reads the other wrapper's private recorder.
        /// </summary>
        public void CopyFrom(HttpListenerResponseWrapper sourceResponse)
        {
            StatusCode = sourceResponse.StatusCode;
            StatusDescription = sourceResponse.StatusDescription;
            ContentType = sourceResponse.ContentType;
            // Header by header: headers the target already has stay unless the source also sets
            // them.
            foreach (string header in sourceResponse.Headers)
            {
                Headers[header] = sourceResponse.Headers[header];
            }
            LogStatusCode = sourceResponse.LogStatusCode;
            LogStatusMessage = sourceResponse.LogStatusMessage;
            LogErrorParameters = sourceResponse.LogErrorParameters;
            // The body goes last, after status, type and headers, because headers cannot change
            // once output has been sent.
            _outputStream.CopyFrom(sourceResponse._outputStream);
        }

        public void Close() => _response.Close();

        /// <summary>Ends the response as Close does, so a kept-alive connection stays open.</summary>
        public void Dispose() => _response.Close();
    }
}
