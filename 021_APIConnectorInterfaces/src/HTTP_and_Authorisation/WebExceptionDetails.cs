/*
 * Gathers what a WebException carries into one object for error text: response body, status code,
 * status text, content type and headers. The constructor reads the body once, keeps the raw text
 * in the exception's Data so later instances reuse it, and HTML-decodes it. Status fields come
 * from an HttpWebResponse or a TestWebResponse. Headers come from a TestWebException's own list or
 * from the live response. The static helpers find the WebException on an exception or its direct
 * inner exception and turn it into a summary string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Implementations;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    public class WebExceptionDetails
    {
        public readonly string ResponseBody;
        public readonly string ContentType;
        public readonly string StatusDescription;
        /// <summary>
        /// Null when the response is neither HttpWebResponse nor TestWebResponse; HttpStatusCode
        /// then stays at its default 0, so check StatusCode first.
        /// </summary>
        public readonly int? StatusCode;
        public readonly HttpStatusCode HttpStatusCode;
        public readonly WebException WebException;

        /// <summary>
        /// Set only for a TestWebException; when present it replaces the real response headers
        /// entirely.
        /// </summary>
        private readonly IEnumerable<KeyValuePair<string, string>> _dummyHeaders;

        public string ResponseHeader(string key)
        {
            // Case-insensitive lookup. FirstOrDefault yields a default pair with a null key when
            // nothing matches, and the second compare tells that apart from a real match, so a
            // missing header returns null.
            var kvp = Headers.FirstOrDefault(a => string.Compare(a.Key, key, StringComparison.OrdinalIgnoreCase) == 0);

            if (string.Compare(kvp.Key, key, StringComparison.OrdinalIgnoreCase) == 0)
            {
                return kvp.Value;
            }

            return null;
        }

        public IEnumerable<KeyValuePair<string, string>> Headers
        {
            // An iterator, so headers are read afresh on each enumeration; an exception without a
            // response yields an empty sequence rather than null.
            get
            {
                if (_dummyHeaders != null)
                {
                    foreach (var kvp in _dummyHeaders)
                    {
                        yield return new KeyValuePair<string, string>(kvp.Key, kvp.Value);
                    }
                }
                else
                {
                    if (WebException?.Response?.Headers == null)
                    {
                        yield break;
                    }

                    WebHeaderCollection headers = WebException.Response.Headers;
                    foreach (var key in headers.AllKeys)
                    {
                        yield return new KeyValuePair<string, string>(key, headers[key]);
                    }
                }
            }
        }

        public WebExceptionDetails(WebException webExcp)
        {
            this.WebException = webExcp;

            // Read first because a response stream can be read only once; if reading fails, the
            // body holds the error text instead.
            var responseBody = readWebExceptionResponse(webExcp);

            if (!string.IsNullOrEmpty(responseBody))
            {
                responseBody = Helpers.Web.HtmlDecode(responseBody);
            }

            this.ResponseBody = responseBody;

            if (webExcp.Response is HttpWebResponse)
            {
                var httpWebResp = ((HttpWebResponse)webExcp.Response);
                this.HttpStatusCode = httpWebResp.StatusCode;
                this.StatusCode = (int)(httpWebResp.StatusCode);
                this.StatusDescription = httpWebResp.StatusDescription;
                this.ContentType = httpWebResp.ContentType;
            }
            else if (webExcp.Response is TestWebResponse)
            {
                var httpWebResp = ((TestWebResponse)webExcp.Response);
                this.HttpStatusCode = httpWebResp.StatusCode;
                this.StatusCode = (int)(httpWebResp.StatusCode);
                this.StatusDescription = "Not set yet on DummyWebResponse";
                this.ContentType = httpWebResp.ContentType;
            }

            if (webExcp is TestWebException)
            {
                var test = (TestWebException)webExcp;
                _dummyHeaders = test.Headers;
            }
        }

        public string GetAsSummaryString(string sep = ", ", bool includeHeaders = false)
        {

            var list = new List<string>();

            if (StatusCode.HasValue)
            {
                list.Add("HttpStatusCode: " + HttpStatusCode.ToString());
                list.Add("StatusCode: " + StatusCode.Value.ToString());
            }

            if (includeHeaders)
            {
                if (Headers != null)
                {
                    foreach (var kvp in Headers)
                    {
                        // Values of headers named in CONSTS.SENSITIVE_HTTP_HEADERS are replaced by
                        // XXXXXXXX, so they are not printed.
                        if (CONSTS.SENSITIVE_HTTP_HEADERS.Any(a => a.EXT_AreSameLetters(kvp.Key, true)))
                        {
                            list.Add("Header " + kvp.Key + ": XXXXXXXX");
                        }
                        else
                        {
                            list.Add("Header " + kvp.Key + ": " + kvp.Value);
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(StatusDescription))
            {
                list.Add("StatusDescription: " + StatusDescription);
            }

            if (WebException != null)
            {
                list.Add("Message: " + WebException.Message);
            }

            if (!string.IsNullOrEmpty(ResponseBody))
            {
                list.Add("ResponseBody: " + ResponseBody);
            }

            // Parts keep a fixed order, e.g. HttpStatusCode: NotFound, StatusCode: 404,
            // StatusDescription: Not Found, Message: …, ResponseBody: …; empty or missing parts
            // are left out.
            return string.Join(sep, list.ToArray());
        }

        public override string ToString()
        {
            return this.GetAsSummaryString();
        }

        /// <summary>
        /// Falls back to the exception's own Message when no WebException is found.
        /// </summary>
        public static string GetBestErrorString(Exception excp, string defaultSep = ", ")
        {
            var webExcp = FindAndParseWebException(excp);

            if (webExcp != null)
            {
                return webExcp.GetAsSummaryString(defaultSep);
            }

            return excp.Message;
        }

        public static string GetSummaryOrNull(Exception excp, string defaultSep = ", ")
        {
            var webExcp = FindAndParseWebException(excp);

            if (webExcp != null)
            {
                return webExcp.GetAsSummaryString(defaultSep);
            }

            return null;
        }

        /// <summary>
        /// Looks only at the exception itself and its direct InnerException; a WebException nested
        /// deeper is not found, and null is returned.
        /// </summary>
        public static WebExceptionDetails FindAndParseWebException(Exception ex)
        {
            if (ex == null)
            {
                return null;
            }

            var webExcep = ex as WebException;

            if (webExcep == null)
            {
                webExcep = ex.InnerException as WebException;
            }

            if (webExcep == null)
            {
                return null;
            }

            return new WebExceptionDetails(webExcep);
        }

        private string readWebExceptionResponse(WebException webExcp)
        {
            try
            {
                if (webExcp == null)
                {
                    return null;
                }

                if (webExcp.Data.Contains("readWebExceptionResponse_Copy"))
                {
                    // No need to try and read the response over and over!
                    return (string)webExcp.Data["readWebExceptionResponse_Copy"];
                }

                if (webExcp.Response == null)
                {
                    return null;
                }

                using (var respStream = webExcp.Response.GetResponseStream())
                {
                    string respText = null;

                    if (respStream != null)
                    {
                        using (StreamReader sr = new StreamReader(respStream))
                        {
                            respText = sr.ReadToEnd();
                            // Only a body that was actually read is stored; a null stream leaves
                            // Data untouched, so the next call checks the response again.
                            webExcp.Data["readWebExceptionResponse_Copy"] = respText;
                        }
                    }

                    return respText;
                }
            }
            catch (Exception exp)
            {
                // A failure while reading is returned as text in place of the body, so the
                // constructor does not throw from here.
                return $"Error reading {nameof(WebException)} ({nameof(readWebExceptionResponse)}): " + exp;
            }
        }
    }
}
