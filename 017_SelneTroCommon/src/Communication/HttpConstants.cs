/*
 * Collects the string constants shared by the HTTP handling code: content types, custom header,
 * cookie and query parameter names, standard header names, reason phrases and method names. Its
 * helpers build and parse two custom header formats, "UserDirectory=...; UserId=..." and
 * "ProxyId=...; Prefix=...". Free-text parts are URL-encoded on the way out and matched with
 * precompiled case-insensitive regular expressions on the way in. The parse methods return false
 * when the value is blank or does not match, and throw ArgumentException when it matches but holds
 * an unusable part. The remaining helpers classify cache validator headers and map a few status
 * codes to reason phrases.
 */
using System;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SelneTro.Common.Communication
{
    public static class HttpConstants
    {
        /// <summary>
        /// SecurityHeaderHelper writes these member names into the security header as keys via
        /// ToString, so renaming a member changes the header text.
        /// </summary>
        public enum SecurityParameter
        {
            OS,
            Device,
            Browser,
            SecureRequest,
            IP,
            Context,
            ClientOsVersion
        }

        // Content types
        public const string CONTENT_TYPE_ALL = "*/*";
        public const string CONTENT_TYPE_JSON = "application/json";
        public const string CONTENT_TYPE_OCTET_STREAM = "application/octet-stream";
        public const string CONTENT_TYPE_SELNETRO_APP = "application/vnd.garvovex.sense.app";
        public const string CONTENT_TYPE_TEXT_PLAIN = "text/plain";
        public const string CONTENT_TYPE_XML = "application/xml";
        /// <summary>
        /// Ends with "boundary=", so the caller must append the boundary string itself.
        /// </summary>
        public const string CONTENT_TYPE_MULTIPART_FORMDATA = "multipart/form-data; boundary=";

        // Custom prefixes
        public const string EXTENDED_PREFIX = "X-";
        public const string GARVOVEX_PREFIX = "X-Garvovex-";

        // Query paramaters
        public const string TICKET_PARAMETER = "garvovexTicket";
        public const string TARGET_ID_PARAMETER = "targetId";
        public const string RELOAD_URI_PARAMETER = "reloadUri";
        public const string SELNETRO_APP_PARAMETER = "app";
        public const string FORCE_AUTHENTICATION_PARAMETER = "forceAuthentication";
        public const string SERVER_NODE_ID_PARAMETER = "serverNodeId";

        // Headers
        public const string SECURITY_HEADER = "X-Garvovex-Security";
        /// <summary>
        /// Its value is produced by GenerateUserHeaderValue and read back by ParseUserHeaderValue;
        /// SecurityHeaderHelper.SetUser writes it.
        /// </summary>
        public const string USER_HEADER = "X-Garvovex-User";
        public const string PROXY_SESSION_HEADER = "X-Garvovex-ProxySession";
        public const string PROXY_ID_HEADER = "X-Garvovex-ProxyId";
        public const string REQUEST_SEQ_ID_HEADER = "X-Garvovex-RequestSeqId";
        public const string COMMAND_SIGNATURE = "X-Garvovex-CommandSignature";       
        public const string TRACE_HEADER = GARVOVEX_PREFIX + "Trace";
        public const string APP_HEADER = "X-Garvovex-App";

        // Cookies
        public const string APP_SESSION_NAME = "X-Garvovex-Session";

        // Context values written to the security header
        public const string CONTEXT_MANAGEMENT_ACCESS = "ManagementAccess";
        public const string CONTEXT_SELNETRO_ACCESS = "AppAccess";

        // Mappings from numeric HTTP response status codes to the textual values. See also
        // https://github.com/Microsoft/referencesource/blob/master/System.Net.Http/headers/System/Net/Http/Headers/HeaderUtilities.cs
        public const string HTTP_REASON_PHRASE_200 = "OK";
        public const string HTTP_REASON_PHRASE_204 = "No content";
        public const string HTTP_REASON_PHRASE_400 = "Bad Request";
        public const string HTTP_REASON_PHRASE_403 = "Forbidden";
        public const string HTTP_REASON_PHRASE_404 = "Not Found";
        public const string HTTP_REASON_PHRASE_405 = "Method Not Allowed";
        public const string HTTP_REASON_PHRASE_406 = "Not Acceptable";
        public const string HTTP_REASON_PHRASE_500 = "Internal Server Error";

        // HTTP request methods. See also
        // https://github.com/Microsoft/referencesource/blob/master/System.Net.Http/System/Net/Http/HttpMethod.cs
        public const string HEAD = "HEAD";
        /// <summary>
        /// These nine names match the verbs that the request-line pattern in HeaderParser accepts.
        /// </summary>
        public const string GET = "GET";
        public const string POST = "POST";
        public const string PUT = "PUT";
        public const string DELETE = "DELETE";
        public const string TRACE = "TRACE";
        public const string OPTIONS = "OPTIONS";
        public const string CONNECT = "CONNECT";
        public const string PATCH = "PATCH";

        // CRLF sequence of characters
        public const string NEW_LINE = "\r\n";

        //Request HTTP header names. Info: http://en.wikipedia.org/wiki/List_of_HTTP_header_fields
        public const string ACCEPT_LANGUAGE_HEADER = "Accept-Language";
        public const string AGE_HEADER = "Age";
        public const string AUTHORIZATION_HEADER = "Authorization";
        public const string CACHE_CONTROL_HEADER = "Cache-Control";
        public const string CONNECTION_HEADER = "Connection";
        public const string CONTENT_LENGTH_HEADER = "Content-Length";
        public const string CONTENT_TYPE_HEADER = "Content-Type";
        public const string COOKIE_HEADER = "Cookie";
        public const string DATE_HEADER = "Date";
        public const string EXPECT_HEADER = "Expect";
        public const string EXPIRES_HEADER = "Expires";
        public const string HOST_HEADER = "Host";
        public const string IF_MATCH_HEADER = "If-Match";
        public const string IF_MODIFIED_SINCE_HEADER = "If-Modified-Since";
        public const string IF_NONE_MATCH_HEADER = "If-None-Match";
        public const string IF_RANGE_HEADER = "If-Range";
        public const string IF_UNMODIFIED_SINCE_HEADER = "If-Unmodified-Since";
        public const string LAST_MODIFIED_HEADER = "Last-Modified";
        public const string LOCATION_HEADER = "Location";
        public const string ORIGIN_HEADER = "Origin";
        public const string SET_COOKIE_HEADER = "Set-Cookie";
        public const string TRANSFER_ENCODING_HEADER = "Transfer-Encoding";
        public const string USER_AGENT_HEADER = "User-Agent";
        public const string CONTENT_DISPOSITION = "Content-Disposition";
        public const string VARY_HEADER = "Vary";

        //CORS request and response HTTP header names.
        public const string CORS_ALLOW_ORIGIN = "Access-Control-Allow-Origin";
        public const string CORS_EXPOSE_HEADERS = "Access-Control-Expose-Headers";
        public const string CORS_MAX_AGE = "Access-Control-Max-Age";
        public const string CORS_ALLOW_CREDENTIALS = "Access-Control-Allow-Credentials";
        public const string CORS_ALLOW_METHODS = "Access-Control-Allow-Methods";
        public const string CORS_ALLOW_HEADERS = "Access-Control-Allow-Headers";
        public const string CORS_REQUEST_METHOD = "Access-Control-Request-Method";
        public const string CORS_REQUEST_HEADERS = "Access-Control-Request-Headers";

        // Garvovex Sense Xrf key
        public const string SELNETRO_XRF_HEADER = "X-Garvovex-XrfKey";

        /// <summary>
        /// Both groups are greedy and the pattern is not anchored, so "UserDirectory=D; UserId=u"
        /// gives "D" and "u", and any text after the id ends up in group 2.
        /// </summary>
        private static readonly Regex _userHeaderParser = new Regex(@"UserDirectory=(.+);\s*UserId=(.+)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// The id must be non-whitespace and the prefix may be empty, so a header ending in
        /// "Prefix=" matches with an empty prefix.
        /// </summary>
        private static readonly Regex _proxyHeaderParser = new Regex(@"ProxyId=(\S+);\s*Prefix=(\S*)",
            RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        public static string GenerateUserHeaderValue(string userDirectory, string userId)
        {
            // Both parts are URL-encoded, so a ';' or '=' inside them cannot break the format when
            // it is parsed back, and a space becomes '+'.
            return String.Format(CultureInfo.InvariantCulture,
                "UserDirectory={0}; UserId={1}",
                EncodeString(userDirectory),
                EncodeString(userId));
        }

        public static string GenerateProxyHeaderValue(Guid proxyId, string proxyPrefix)
        {
            // The "D" format gives 32 hex digits in hyphenated groups, which is the only form
            // ParseProxyHeaderValue accepts.
            return string.Format(CultureInfo.InvariantCulture, "ProxyId={0}; Prefix={1}", proxyId.ToString("D"),
                EncodeString(proxyPrefix));
        }

        public static bool ParseProxyHeaderValue(string headerValue, out Guid proxyId, out string proxyPrefix)
        {
            // The outputs are reset first, so every false return leaves Guid.Empty and null.
            proxyId = Guid.Empty;
            proxyPrefix = null;
            if (String.IsNullOrWhiteSpace(headerValue)) return false;
            Match match = _proxyHeaderParser.Match(headerValue);
            if (!match.Success) return false;
            // A header that matches the pattern but has a non-GUID id throws instead of returning
            // false.
            if (!Guid.TryParseExact(match.Groups[1].Value, "D", out proxyId))
            {
                throw new ArgumentException("ProxyId was not a valid GUID");
            }
            // The prefix is returned as it appears in the header text, with no URL decoding.
            proxyPrefix = match.Groups[2].Value;
            return true;
        }


        public static bool ParseUserHeaderValue(string headerValue, out string userDirectory, out string userId)
        {
            userDirectory = null;
            userId = null;
            if (String.IsNullOrWhiteSpace(headerValue)) return false;
            Match match = _userHeaderParser.Match(headerValue);
            if (match.Success)
            {
                // Each group is trimmed and its case normalized before decoding: the directory
                // becomes upper case and the id lower case, so a round trip of "dom" and "Bob"
                // through GenerateUserHeaderValue yields "DOM" and "bob".
                userDirectory = DecodeString(match.Groups[1].Value.Trim().ToUpperInvariant());
                userId = DecodeString(match.Groups[2].Value.Trim().ToLowerInvariant());
                // The backslash test runs on the decoded text, so an encoded "%5c" is rejected
                // too; an empty part throws with the same message.
                if (String.IsNullOrEmpty(userDirectory) || userDirectory.Contains("\\"))
                {
                    throw new ArgumentException("User directory cannot contain \\");
                }
                if (String.IsNullOrEmpty(userId) || userId.Contains("\\"))
                {
                    throw new ArgumentException("User id cannot contain \\");
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// URL encodes a string for use as an HTTP header value
        /// </summary>
        /// <param name="str">the string</param>
        /// <returns>encoded string</returns>
        public static string EncodeString(string str)
        {
            // Form encoding turns spaces into '+' and escapes reserved characters, so "a b;c"
            // becomes "a+b%3bc".
            return HttpUtility.UrlEncode(str);
        }

        /// <summary>
        /// Decodes a URL encoded header value
        /// </summary>
        /// <param name="str">the string</param>
        /// <returns>decoded string</returns>
        public static string DecodeString(string str)
        {
            // Reverses EncodeString, turning '+' back into a space and %XX escapes back into
            // characters.
            return HttpUtility.UrlDecode(str);
        }
        
        public static bool IsCacheValidatorHeader(string key)
        {
            // The string switch compares ordinally and is case-sensitive, so "if-match" returns
            // false.
            switch (key)
            {
                case IF_MATCH_HEADER:
                case IF_MODIFIED_SINCE_HEADER:
                case IF_NONE_MATCH_HEADER:
                case IF_RANGE_HEADER:
                case IF_UNMODIFIED_SINCE_HEADER:
                    return true;
            }
            return false;
        }

        public static string GetReasonPhrase(int statusCode)
        {
            // Only eight codes are mapped; any other code, such as 401, yields an empty string.
            switch (statusCode)
            {
                case 200:
                    return HTTP_REASON_PHRASE_200;
                case 204:
                    return HTTP_REASON_PHRASE_204;
                case 400:
                    return HTTP_REASON_PHRASE_400;
                case 403:
                    return HTTP_REASON_PHRASE_403;
                case 404:
                    return HTTP_REASON_PHRASE_404;
                case 405:
                    return HTTP_REASON_PHRASE_405;
                case 406:
                    return HTTP_REASON_PHRASE_406;
                case 500:
                    return HTTP_REASON_PHRASE_500;
                default:
                    return string.Empty;
            }
        }
    }
}
