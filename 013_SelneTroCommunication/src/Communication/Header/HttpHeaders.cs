/*
 * Base class for request and response header sets: a case-insensitive map from name to value, plus
 * a separate list of Set-Cookie values. The indexer setter parses known headers (Age,
 * Cache-Control, Date, Expires, Forwarded) into typed properties and cuts a multi-valued
 * X-Forwarded-Host down to its first value, noting that in DebugMessages, before storing the raw
 * text. WriteToStream writes the subclass's FirstLine, the Set-Cookie lines and the stored headers
 * as ASCII with CRLF endings and a closing blank line. It can leave out cache validators and, for
 * requests, rewrite Host.
 */
namespace SelneTro.Communication.Communication.Header
{
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Text;

    public abstract class HttpHeaders : IHttpHeaders
    {
        /// <summary>
        /// Keys match case-insensitively, and overwriting keeps the casing first stored, so
        /// "content-type" and "Content-Type" share one entry.
        /// </summary>
        private readonly Dictionary<string, string> _values;
        /// <summary>
        /// Set-Cookie values never enter _values, so ContainsKey("Set-Cookie") is false and the
        /// indexer returns null for it.
        /// </summary>
        private readonly List<string> _setCookieHeaders;

        protected HttpHeaders()
        {
            this._values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            this._setCookieHeaders = new List<string>();
        }

        public abstract string FirstLine { get; }

        public TimeSpan? Age { get; private set; }

        public CacheControlHeader CacheControl { get; set; }

        public DateTime? Date { get; private set; }

        public DateTime? Expires { get; private set; }

        public ForwardedHeader Forwarded { get; set; }

        public string[] SetCookie => this._setCookieHeaders.ToArray();

        public void AddSetCookie(string value)
        {
            this._setCookieHeaders.Add(value);
        }

        public bool ContainsKey(string key)
        {
            return this._values.ContainsKey(key);
        }

        public bool Remove(string key)
        {
            return this._values.Remove(key);
        }

        public string this[string key]
        {
            get
            {
                string val;
                // A missing header gives null rather than throwing.
                if (!this._values.TryGetValue(key, out val))
                    return null;
                return val;
            }
            set
            {
                // Set-Cookie values are appended rather than replaced, and are not stored in the
                // map.
                if (key.Equals("Set-Cookie", StringComparison.OrdinalIgnoreCase))
                {
                    this.AddSetCookie(value);
                    return;
                }
                // Age is whole seconds, so "120" becomes two minutes; a non-numeric value throws
                // from Convert.ToInt32.
                if (key.Equals("Age", StringComparison.OrdinalIgnoreCase))
                    this.Age = new TimeSpan(0, 0, Convert.ToInt32(value, CultureInfo.InvariantCulture));
                else if (key.Equals("Cache-Control", StringComparison.OrdinalIgnoreCase))
                    this.CacheControl = new CacheControlHeader(value);
                else if (key.Equals("Date", StringComparison.OrdinalIgnoreCase))
                {
                    // Parsing uses the invariant culture; the result is normalised to UTC.
                    if (!DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var result))
                        throw new HttpHeaderParserException("Invalid Date header: " + value);
                    this.Date = new DateTime?(result.ToUniversalTime());
                }
                else if (key.Equals("Expires", StringComparison.OrdinalIgnoreCase))
                    this.Expires = new DateTime?(DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out var expires) ? expires.ToUniversalTime() : DateTime.MinValue);
                else if (key.Equals("Forwarded", StringComparison.OrdinalIgnoreCase))
                {
                    this.Forwarded = new ForwardedHeader(value);
                }
                else if (key.Equals("X-Forwarded-Host", StringComparison.OrdinalIgnoreCase))
                {
                    // Example: "a.example,b.example" keeps "a.example" and logs a debug message; a
                    // single value is stored unchanged.
                    var parts = value.Split(',');
                    if (parts.Length > 1)
                    {
                        this.DebugMessages.Add($"The header {"X-Forwarded-Host"} has multiple values: {value}. The first one: {parts[0]} will be used.");
                        value = parts[0];
                    }
                }
                // Every key except Set-Cookie reaches this line, so the raw text is kept alongside
                // any typed property.
                this._values[key] = value;
            }
        }

        public int Count => this._values.Count;

        public IEnumerable<string> HeaderKeys => this._values.Keys;

        /// <summary>
        /// Collects notes from the setter, such as discarded X-Forwarded-Host values; nothing here
        /// clears it.
        /// </summary>
        public List<string> DebugMessages { get; private set; } = new List<string>();

        /// <summary>
        /// Set-Cookie values are not included, since they are not in HeaderKeys.
        /// </summary>
        public NameValueCollection GetNameValueCollection()
        {
            var nameValueCollection = new NameValueCollection();
            foreach (var headerKey in this.HeaderKeys)
                nameValueCollection.Add(headerKey, this[headerKey]);
            return nameValueCollection;
        }

        public virtual void WriteToStream(
          bool skipCacheValidatorHeaders,
          IAsyncStream stream,
          Action onComplete,
          Action<Exception> onError,
          bool modifyHostHeader = true)
        {
            if (stream == null)
                throw new ArgumentNullException(nameof(stream));
            if (onComplete == null)
                throw new ArgumentNullException(nameof(onComplete));
            if (onError == null)
                throw new ArgumentNullException(nameof(onError));
            // FirstLine comes from the subclass, for example "GET /x HTTP/1.1" or "HTTP/1.1 200
            // OK".
            var stringBuilder = new StringBuilder(this.FirstLine + "\r\n");
            foreach (var setCookieHeader in this._setCookieHeaders)
            {
                stringBuilder.Append("Set-Cookie: " + setCookieHeader);
                stringBuilder.Append("\r\n");
            }

            foreach (var keyValuePair in this._values)
            {
                // When skipCacheValidatorHeaders is set, headers that HttpConstants classes as
                // cache validators are left out.
                if (!skipCacheValidatorHeaders || !HttpConstants.IsCacheValidatorHeader(keyValuePair.Key))
                {
                    if (modifyHostHeader && this is HttpRequestHeaders && keyValuePair.Key == "Host")
                        stringBuilder.Append($"{"Host"}: {stream.RemoteUri.Host}:{stream.RemoteUri.Port}");
                    else
                        stringBuilder.Append(keyValuePair.Key + ": " + keyValuePair.Value);
                    stringBuilder.Append("\r\n");
                }
            }
            stringBuilder.Append("\r\n");
            // Encoding.ASCII turns any character outside ASCII into '?'.
            var bytes = Encoding.ASCII.GetBytes(stringBuilder.ToString());
            stream.Write(bytes, 0, bytes.Length, onComplete, onError);
        }

        public bool ContainsKeyWithValue(string key, string value)
        {
            // The key lookup and the value comparison both ignore case; a missing key gives false.
            return this.ContainsKey(key) && this[key].Equals(value, StringComparison.OrdinalIgnoreCase);
        }
    }
}
