/*
 * Immutable-status result of a REST call, built through a chain of constructors. Every public
 * constructor funnels into the private (Stream, string) constructor, which sets the defaults: no
 * exception text, an empty request, empty headers, status OK and an empty description.
 * Intermediate constructors then overwrite the request, headers and status from an
 * HttpWebRequest/HttpWebResponse pair, an async client's latest request and response, or a bare
 * URI. The exception constructors also record the exception text. Status and headers are fixed
 * once built, but the response body can still be set afterwards.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using SelneTro.ExtendedFramework.Extensions;

namespace SelneTro.Common.Communication.REST.Client
{
    public class RestResponse : IRestResponse
    {
        /// <summary>
        /// The casts choose the private (Stream, string) constructor, since a bare null would fit
        /// several overloads.
        /// </summary>
        public RestResponse() : this(null as Stream, null as string)
        {
        }

        /// <summary>
        /// "null as Uri" picks the private URI-and-exception constructor, which leaves the request
        /// carrying only a null URI.
        /// </summary>
        public RestResponse(Exception exception) : this(null as Uri, null, null, exception)
        {
        }

        public RestResponse(Uri requestUri, Exception exception) : this(requestUri, null, null, exception)
        {
        }

        public RestResponse(Uri requestUri, Stream response, Exception exception) : this(requestUri, response, null,
            exception)
        {
        }

        public RestResponse(Uri requestUri, string response, Exception exception) : this(requestUri, null, response,
            exception)
        {
        }

        public RestResponse(IWebClient webClient, Exception exception)
            : this(null, null, webClient?.Request, exception)
        {
        }

        public RestResponse(Stream response, IWebClient webClient, Exception exception) : this(response, null,
            webClient?.Request,
            exception)
        {
        }

        public RestResponse(string response, IWebClient webClient, Exception exception) : this(null, response,
            webClient?.Request,
            exception)
        {
        }

        public RestResponse(Stream response, IWebClient webClient) : this(response, null, webClient)
        {
        }

        public RestResponse(string response, IWebClient webClient) : this(null, response, webClient)
        {
        }

        public RestResponse(Stream response, IAsyncWebClient asyncWebClient) : this(response, null, asyncWebClient)
        {
        }

        public RestResponse(string response, IAsyncWebClient asyncWebClient)
            : this(null, response, asyncWebClient)
        {
        }

        public RestResponse(Stream responseStream, string responseString, IAsyncWebClient asyncWebClient) : this(
            responseStream, responseString, asyncWebClient?.LatestRequest, asyncWebClient?.LatestResponse)
        {
        }

        /// <summary>
        /// Async-client path; the two objects come from the client's LatestRequest and
        /// LatestResponse.
        /// </summary>
        private RestResponse(Stream responseStream, string responseString, IWebClientRequest webRequest,
            IWebClientResponse webResponse) : this(responseStream, responseString)
        {
            if (webRequest != null)
            {
                Request = new RestRequest(webRequest.Method, webRequest.Uri, webRequest.Headers);
            }

            // Without a response the defaults remain: status OK, an empty description and empty
            // headers.
            if (webResponse == null)
            {
                return;
            }

            // Unlike the HttpWebResponse path, this takes the response's header collection itself
            // instead of copying its entries into the new one.
            Headers = webResponse.Headers;
            StatusCode = webResponse.StatusCode;
            StatusDescription = webResponse.StatusDescription;
        }

        private RestResponse(Uri requestUri, Stream responseStream, string responseString, Exception exception) :
            this(responseStream, responseString, null, exception)
        {
            // This replaces the request built by the exception constructor, which had no web
            // request, with one that holds only the URI and has a null method.
            Request = new RestRequest(requestUri);
        }

        /// <summary>
        /// A WebException can carry the server's reply, so a failed HTTP call keeps its real status
        /// and headers. For example, a 404 gives StatusCode NotFound plus the exception text. Any
        /// other exception gives no response, so the status stays OK.
        /// </summary>
        private RestResponse(Stream responseStream, string responseString, HttpWebRequest webRequest,
            Exception exception) : this(responseStream, responseString, webRequest,
            (exception as WebException)?.Response as HttpWebResponse)
        {
            ExceptionMessage = exception.DrainForMessages();
            ExceptionStackTrace = exception.DrainForStackTraces();

            // Exception text is kept in three forms: messages and stack traces from the two
            // extension helpers, plus the full ToString.
            ExceptionAsString = exception.ToString();
        }

        private RestResponse(Stream responseStream, string responseString, IWebClient webClient) : this(responseStream,
            responseString, webClient?.Request,
            webClient?.Response)
        {
        }

        private RestResponse(Stream responseStream, string responseString, HttpWebRequest webRequest,
            HttpWebResponse webResponse) : this(responseStream, responseString)
        {
            if (webRequest != null)
            {
                Request = new RestRequest(webRequest.Method, webRequest.RequestUri, webRequest.Headers);
            }

            if (webResponse == null)
            {
                return;
            }

            if (webResponse.Headers != null)
            {
                // Entries are copied into the collection created by the base constructor, so later
                // changes to the web response do not affect this one.
                Headers.Add(webResponse.Headers);
            }

            StatusCode = webResponse.StatusCode;
            StatusDescription = webResponse.StatusDescription;
        }


        /// <summary>
        /// Every constructor chain ends here, so these defaults hold unless a later constructor
        /// body overwrites them.
        /// </summary>
        private RestResponse(Stream responseStream, string responseString)
        {
            ExceptionMessage = null;
            ExceptionStackTrace = null;
            ExceptionAsString = null;

            ResponseStream = responseStream;
            ResponseString = responseString;

            Request = new RestRequest();
            Headers = new WebHeaderCollection();
            StatusCode = HttpStatusCode.OK;
            StatusDescription = string.Empty;
        }


        public IRestRequest Request { get; }

        public HttpStatusCode StatusCode { get; }

        public string StatusDescription { get; }

        public string ExceptionMessage { get; }
        public string ExceptionStackTrace { get; }
        public string ExceptionAsString { get; }

        public WebHeaderCollection Headers { get; }

        /// <summary>
        /// The body properties stay settable after construction, and the Got flags read them each
        /// time, so assigning a body changes those flags at once.
        /// </summary>
        public Stream ResponseStream { get; set; }

        public string ResponseString { get; set; }

        public bool GotStream => ResponseStream != null;

        public bool GotString => ResponseString != null;

        /// <summary>
        /// True when either a stream or a string is present, whichever was supplied.
        /// </summary>
        public bool GotResponse => GotStream || GotString;

        public class RestRequest : IRestRequest
        {
            /// <summary>
            /// A request known only by URI: the method stays null and the headers stay empty.
            /// </summary>
            public RestRequest(Uri uri = null)
            {
                Uri = uri;
                Method = null;
                Headers = new WebHeaderCollection();
            }

            public RestRequest(string method, Uri uri, NameValueCollection headers) : this(uri)
            {
                Method = method;

                // Entries are copied into this request's own collection; passing null headers
                // leaves it empty.
                if (headers != null)
                {
                    Headers.Add(headers);
                }
            }

            public string Method { get; }

            public Uri Uri { get; }

            public WebHeaderCollection Headers { get; }
        }
    }
}
