/*
 * Holds the status line of an HTTP response on top of the inherited HttpHeaders fields, defaulting
 * to "HTTP/1.1 200 OK". GetCopy builds a new instance with the same status values and every key
 * listed in HeaderKeys.
 */
using System;
using System.Globalization;

namespace SelneTro.Common.Communication.Header
{
    public class HttpResponseHeaders : HttpHeaders, IHttpResponseHeaders
    {
        public string Version { get; set; }
        public string Code { get; set; }
        public string Reason { get; set; }

        public HttpResponseHeaders()
        {
            Code = "200";
            Reason = "OK";
            Version = "HTTP/1.1";
        }

        public IHttpResponseHeaders GetCopy()
        {
            var item = new HttpResponseHeaders()
            {
                Code = Code,
                Reason = Reason,
                Version = Version
            };

            foreach (var key in HeaderKeys)
            {
                item[key] = this[key];
            }

            return item;
        }

        /// <summary>
        /// Joins the parts with single spaces under the invariant culture: HTTP/1.1, 404 and Not
        /// Found give "HTTP/1.1 404 Not Found".
        /// </summary>
        public override string FirstLine => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Version, Code, Reason);
    }
}
