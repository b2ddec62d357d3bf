/*
 * Wraps an HttpListener request and response pair behind IWebRequestAndResponse. It exposes
 * request details and streams the response as chunked UTF-8 output with keep-alive turned off,
 * counting the non-empty writes. WebServerStatus holds the web server's state, mode, path and any
 * exception, and formats them as one summary line.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

using APIConnectorInterfaces;
using System.Xml.Xsl;
using System.Security.Cryptography;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Qwc;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    public class HttpListenerRequestAndResponse : IWebRequestAndResponse
    {
        private readonly HttpListenerRequest _req;
        private readonly HttpListenerResponse _response;
        private int _writeCount;

        public Stream GetResponseStream => _response.OutputStream;

        public HttpListenerRequestAndResponse(HttpListenerRequest req, HttpListenerResponse resp)
        {
            if (req == null)
            {
                throw new ArgumentNullException(nameof(HttpListenerRequestAndResponse) + ": req");
            }
            if (resp == null)
            {
                throw new ArgumentNullException(nameof(HttpListenerRequestAndResponse) + ": resp");
            }
            _req = req;
            _response = resp;
            // Set before anything is written. Chunked encoding lets output go out without a known
            // length, and keep-alive off ends the connection after the response.
            resp.KeepAlive = false;
            resp.SendChunked = true;
        }

        public void WriteString(string txt)
        {
            var bytes = Encoding.UTF8.GetBytes(txt);
            WriteData(bytes);
        }

        /// <summary>
        /// Empty arrays are skipped and do not count in WriteCount. Each write is flushed at once,
        /// so the client receives partial output as it is produced.
        /// </summary>
        public void WriteData(byte[] data)
        {
            if (data.Length > 0)
            {
                _writeCount++;
                _response.OutputStream.Write(data, 0, data.Length);
                _response.OutputStream.Flush();
            }
        }

        public void FlushAndCloseOutputStream()
        {
            _response.OutputStream.Flush();
            // Closing the output stream completes the response; no further writes or headers can
            // follow.
            _response.OutputStream.Close();
        }

        public void AddCustomResponseHeader(string name, string val)
        {
            // Headers must be added before the first write, since writing starts sending the
            // response.
            _response.Headers.Add(name, val);
        }

        public string ContentType
        {
            get { return _response.ContentType; }
            set { _response.ContentType = value; }
        }

        public int StatusCode
        {
            get { return _response.StatusCode; }
            set { _response.StatusCode = value; }
        }

        public string UserHostAddress => _req.UserHostAddress;

        /// <summary>
        /// Uri.Query includes the leading "?", or is empty when there is no query.
        /// </summary>
        public string Query => _req.Url.Query;

        public string Url => _req.Url.ToString();

        public string UserAgent => _req.UserAgent;

        public int WriteCount => _writeCount;
    }

    public class WebServerStatus
    {
        public enum eStatus
        {
            Running, NotRunning, PortOccupied, Unknown
        }
        
        public string SummaryString()
        {
            // A null ServerMode or Path concatenates as empty, giving for example "Status =
            // Running, ServerMode = , Path = ". Only the exception's Message is appended.
            var str = "Status = " + Status + ", ServerMode = " + ServerMode + ", Path = " + Path;
            if (Excp != null)
            {
                str += ", (Exception = " + Excp.Message + ")";
            }
            return str;
        }
        
        internal bool? ServerMode;
        internal string Path;
        internal Exception Excp;
        public eStatus Status = eStatus.Unknown;
    }
}
