/*
 * Request header set whose first line is built from Verb, Path and Version, and whose Cookies view
 * reads and edits the single Cookie header in place.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Text.RegularExpressions;

    public class HttpRequestHeaders : HttpHeaders, IHttpRequestHeaders
    {
        public HttpRequestHeaders()
        {
            this.Cookies = new RequestCookies(this);
        }

        public string Verb { get; set; }

        public string Path { get; set; }

        public string Version { get; set; }

        public IHttpRequestCookies Cookies { get; }

        public override string FirstLine => string.Format(CultureInfo.InvariantCulture, "{0} {1} {2}", Verb, Path, Version);

        private class RequestCookies : IHttpRequestCookies
        {
            private readonly HttpRequestHeaders _headers;

            public RequestCookies(HttpRequestHeaders headers)
            {
                this._headers = headers;
            }

            public int CountNumberOfCookies(string key)
            {
                // Counts entries that start with key=, ignoring case and surrounding whitespace;
                // for "a=1; A=2; ab=3" and key "a" the result is 2.
                if (this._headers.ContainsKey("Cookie"))
                    return this._headers["Cookie"].Split(';').Count(splitItem => splitItem.Trim().StartsWith(key + "=", StringComparison.OrdinalIgnoreCase));
                return 0;
            }

            public string this[string key]
            {
                get
                {
                    // Returns the value of the first matching entry; unlike CountNumberOfCookies
                    // the match is case-sensitive, and a missing Cookie header gives null.
                    var input = this._headers.ContainsKey("Cookie") ? this._headers["Cookie"] : (string)null;
                    if (input == null)
                        return null;
                    // The key is escaped and must start a cookie entry, so "id=" does not match
                    // inside "sid=".
                    var match = Regex.Match(input, "(?:^|;)\\s*" + Regex.Escape(key) + "=([^;]*)");
                    if (match.Success)
                        return match.Groups[1].Value;
                    return null;
                }
                set
                {
                    var cookie = key + "=" + value;
                    var cookieHeader = this._headers.ContainsKey("Cookie") ? this._headers["Cookie"] : (string)null;
                    // Groups 1 and 2 keep each entry's separator and spacing, so setting b=3 in
                    // "a=1; b=2" gives "a=1; b=3". Every entry for the key is replaced, and a new
                    // key is appended without a space, as in "a=1;c=4".
                    var pattern = "(^|;)(\\s*)" + Regex.Escape(key) + "=[^;]*";
                    if (!string.IsNullOrEmpty(cookieHeader))
                        cookieHeader = !Regex.IsMatch(cookieHeader, pattern) ? cookieHeader + ";" + cookie : Regex.Replace(cookieHeader, pattern, m => m.Groups[1].Value + m.Groups[2].Value + cookie);
                    else
                        cookieHeader = cookie;
                    // Writes back through the headers indexer, replacing the whole Cookie value.
                    this._headers["Cookie"] = cookieHeader;
                }
            }
        }
    }
}
