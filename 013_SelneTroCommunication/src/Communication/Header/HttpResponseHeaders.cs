/*
 * Response header set whose first line is built from Version, Code and Reason, with a method that
 * copies it.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System.Globalization;

    public class HttpResponseHeaders : HttpHeaders, IHttpResponseHeaders
    {
        public string Version { get; set; }

        public string Code { get; set; }

        public string Reason { get; set; }

        /// <summary>
        /// The defaults give the status line "HTTP/1.1 200 OK".
        /// </summary>
        public HttpResponseHeaders()
        {
            this.Code = "200";
            this.Reason = "OK";
            this.Version = "HTTP/1.1";
        }

        /// <summary>
        /// Copies each header through the indexer, so typed properties are parsed again on the
        /// copy. Set-Cookie values lie outside HeaderKeys and are not copied, and neither is
        /// DebugMessages.
        /// </summary>
        public IHttpResponseHeaders GetCopy()
        {
            var httpResponseHeaders = new HttpResponseHeaders
            {
                Code = this.Code,
                Reason = this.Reason,
                Version = this.Version
            };
            foreach (var headerKey in this.HeaderKeys)
                httpResponseHeaders[headerKey] = this[headerKey];
            return httpResponseHeaders;
        }

        public override string FirstLine => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Version, Code, Reason);
    }
}
