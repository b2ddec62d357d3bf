/*
 * Extends WebClient so callers can turn chunked sending on or off, override the Content-Length of
 * outgoing requests, and inspect the HTTP request and response of the latest operation. The
 * overrides hook the points where WebClient creates each request and fetches its response, storing
 * both in fields that the Request and Response properties expose.
 */
using System;
using System.Net;

namespace SelneTro.Common.Communication.REST.Client
{
    public class WebClientEx : WebClient, IWebClient
    {
        private HttpWebRequest _request;

        private HttpWebResponse _response;

        public WebClientEx()
        {
            _request = null;
            _response = null;
            SendChunked = false;
            // -1 is the sentinel that leaves ContentLength as WebClient sets it.
            ContentLengthOverride = -1;
        }

        public bool SendChunked { get; set; }

        public long ContentLengthOverride { get; set; }

        public HttpWebRequest Request
        {
            get
            {
                return _request;
            }
        }

        public HttpWebResponse Response
        {
            get
            {
                return _response;
            }
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            // Replaced on every request, so Request reflects only the latest call on this
            // instance.
            _request = (HttpWebRequest)base.GetWebRequest(address);
            if (_request != null)
            {
                _request.SendChunked = SendChunked;
                if (ContentLengthOverride != -1)
                {
                    _request.ContentLength = ContentLengthOverride;
                }
            }

            return _request;
        }

        protected override WebResponse GetWebResponse(WebRequest request)
        {
            return _response = (HttpWebResponse)base.GetWebResponse(request);
        }

        protected override WebResponse GetWebResponse(WebRequest request, IAsyncResult result)
        {
            return _response = (HttpWebResponse)base.GetWebResponse(request, result);
        }

        /// <summary>
        /// Goes through the override above, so Response is updated just as for WebClient's own
        /// calls.
        /// </summary>
        public HttpWebResponse GetWebResponseEx(WebRequest request)
        {
            return (HttpWebResponse)GetWebResponse(request);
        }

        public virtual byte[] DownloadDataEx(Uri uri)
        {
            return DownloadData(uri);
        }
    }
}
