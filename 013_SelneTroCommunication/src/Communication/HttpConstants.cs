/*
 * Holds the string constants used across HTTP handling: content types, methods, standard, CORS and
 * X- prefixed header names, parameter names and reason phrases. It also has helpers that build and
 * read structured header values. User, extended user-info and proxy headers are written as
 * "Key=value; Key=value" with each value URL-encoded by EncodeString, and are read back by static
 * compiled, case-insensitive regexes followed by DecodeString, so each Generate method pairs with
 * a Parse method. Capabilities travel as a comma-joined list. The class keeps no mutable state;
 * the regexes are static readonly and only read after initialisation.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace SelneTro.Communication.Communication
{
    public static class HttpConstants
    {
        // HTTP CONTENT TYPES
        public const String CONTENT_TYPE_ALL = "*/*";
        public const String CONTENT_TYPE_JSON = "application/json";
        public const String CONTENT_TYPE_OCTET_STREAM = "application/octet-stream";
        public const String CONTENT_TYPE_SELNETRO_APP = "application/vnd.garvovex.sense.app";
        public const String CONTENT_TYPE_TEXT_PLAIN = "text/plain";
        public const String CONTENT_TYPE_TEXT_HTML = "text/html";
        public const String CONTENT_TYPE_XML = "application/xml";
        /// <summary>
        /// Ends at "boundary=", so the caller must append the boundary string before using this as
        /// a Content-Type value.
        /// </summary>
        public const String CONTENT_TYPE_MULTIPART_FORMDATA = "multipart/form-data; boundary=";
        public const String CONTENT_TYPE_JSON_API = "application/vnd.api+json";

        // HTTP HEADERS
        public const String EXTENDED_PREFIX = "X-";
        /// <summary>
        /// The custom header constants below spell this prefix out in full as literals rather than
        /// building on this constant.
        /// </summary>
        public const String GARVOVEX_PREFIX = "X-Garvovex-";

        /// <summary>
        /// Parameter names, unlike the header constants, carry no X- prefix.
        /// </summary>
        public const String TICKET_PARAMETER = "garvovexTicket";
        public const String TARGET_ID_PARAMETER = "targetId";
        public const String TARGET_URI_PARAMETER = "targetUri";
        public const String RELOAD_URI_PARAMETER = "reloadUri";
        public const String SELNETRO_APP_PARAMETER = "app";
        public const String FORCE_AUTHENTICATION_PARAMETER = "forceAuthentication";
        public const String DISABLE_ANONYMOUS_ACCESS_PARAMETER = "disableAnonymousAccess";
        public const String SERVER_NODE_ID_PARAMETER = "serverNodeId";

        public const String ENGINE_ORIGINATOR_CONTEXT_ID = "X-Garvovex-originator";
        public const String SECURITY_HEADER = "X-Garvovex-Security";
        public const String USER_HEADER = "X-Garvovex-User";
        public const String EXTENDED_USER_INFO_HEADER = "X-Garvovex-ExtendedUserInfo";
        public const String PROXY_SESSION_HEADER = "X-Garvovex-ProxySession"; // Looks like a XRF key withouth the restrictions...
        public const String PROXY_ID_HEADER = "X-Garvovex-ProxyId";
        public const String REQUEST_SEQ_ID_HEADER = "X-Garvovex-RequestSeqId";
        public const String COMMAND_SIGNATURE = "X-Garvovex-CommandSignature";
        public const String TRACE_HEADER = "X-Garvovex-Trace";
        public const String APP_HEADER = "X-Garvovex-App";
        public const String APP_SESSION_NAME = "X-Garvovex-Session";
        public const String CAPABILITIES_HEADER = "X-Garvovex-Capabilities";
        public const String API_LOG_CONTEXT_HEADER = "X-Garvovex-ApiLogContext";
        public const String SERVER_NODE_ID_HEADER = "X-Garvovex-ServerNodeId";
        
        // SecurityContext Headers
        public enum SecurityParameter
        {
            OS,
            Device,
            Browser,
            SecureRequest,
            IP,
            Context,
            ClientOsVersion,
            LicenseContext,
            UserAgentRawString,
            SsoOS
        }

        public const String CONTEXT_MANAGEMENT_ACCESS = "ManagementAccess";
        public const String CONTEXT_SELNETRO_ACCESS = "AppAccess";

        // License context values. Used for logging.
        public const String LICENSE_CONTEXT_PROFESSIONAL_ACCESS = "ProfessionalAccess";
        public const String LICENSE_CONTEXT_ANALYZER_ACCESS = "AnalyzerAccess";
        public const String LICENSE_CONTEXT_USER_ACCESS = "UserAccess";
        public const String LICENSE_CONTEXT_LOGIN_ACCESS = "LoginAccess";
        public const String LICENSE_CONTEXT_ANALYZER_TIME_ACCESS = "AnalyzerTimeAccess";

        // HTTP REASON PHRASES
        public const String HTTP_REASON_PHRASE_200 = "OK";
        public const String HTTP_REASON_PHRASE_204 = "No content";
        public const String HTTP_REASON_PHRASE_400 = "Bad Request";
        public const String HTTP_REASON_PHRASE_403 = "Forbidden";
        public const String HTTP_REASON_PHRASE_404 = "Not Found";
        public const String HTTP_REASON_PHRASE_405 = "Method Not Allowed";
        public const String HTTP_REASON_PHRASE_406 = "Not Acceptable";
        public const String HTTP_REASON_PHRASE_500 = "Internal Server Error";

        // HTTP METHODS
        public const String HEAD = "HEAD";
        public const String GET = "GET";
        public const String POST = "POST";
        public const String PUT = "PUT";
        public const String DELETE = "DELETE";
        public const String TRACE = "TRACE";
        public const String OPTIONS = "OPTIONS";
        public const String CONNECT = "CONNECT";
        public const String PATCH = "PATCH";

        // HTTP HEADER FIELD NAMES - http://en.wikipedia.org/wiki/List_of_HTTP_header_fields
        public const String NEW_LINE = "\r\n";
        public const String ACCEPT_HEADER = "Accept";
        public const String ACCEPT_ENCODING_HEADER = "Accept-Encoding";
        public const String ACCEPT_LANGUAGE_HEADER = "Accept-Language";
        public const String ACCEPT_RANGES_HEADER = "Accept-Ranges";
        public const String AGE_HEADER = "Age";
        public const String AUTHORIZATION_HEADER = "Authorization";
        public const String CACHE_CONTROL_HEADER = "Cache-Control";
        public const String CONNECTION_HEADER = "Connection";
        public const String CONTENT_DISPOSITION = "Content-Disposition";
        public const String CONTENT_LENGTH_HEADER = "Content-Length";
        public const String CONTENT_RANGE_HEADER = "Content-Range";
        public const String CONTENT_TYPE_HEADER = "Content-Type";
        public const String COOKIE_HEADER = "Cookie";
        public const String DATE_HEADER = "Date";
        public const String EXPECT_HEADER = "Expect";
        public const String EXPIRES_HEADER = "Expires";
        public const String FORWARDED_HEADER = "Forwarded";
        public const String HOST_HEADER = "Host";
        public const String IF_MATCH_HEADER = "If-Match";
        public const String IF_MODIFIED_SINCE_HEADER = "If-Modified-Since";
        public const String IF_NONE_MATCH_HEADER = "If-None-Match";
        public const String IF_RANGE_HEADER = "If-Range";
        public const String IF_UNMODIFIED_SINCE_HEADER = "If-Unmodified-Since";
        public const String LAST_MODIFIED_HEADER = "Last-Modified";
        public const String LOCATION_HEADER = "Location";
        public const String ORIGIN_HEADER = "Origin";
        public const String RANGE_HEADER = "Range";
        public const String SET_COOKIE_HEADER = "Set-Cookie";
        public const String TRANSFER_ENCODING_HEADER = "Transfer-Encoding";
        public const String USER_AGENT_HEADER = "User-Agent";
        public const String VARY_HEADER = "Vary";
        public const String X_FORWARDED_HOST = "X-Forwarded-Host";
        public const String X_FORWARDED_PROTO = "X-Forwarded-Proto";
      
        public const String X_FRAME_OPTIONS = "X-Frame-Options";

        // HTTP Cross-origin resource sharing response-header fields - http://en.wikipedia.org/wiki/Cross-origin_resource_sharing#HTTP_response_header_fields
        public const String CORS_ALLOW_ORIGIN = "Access-Control-Allow-Origin";
        public const String CORS_EXPOSE_HEADERS = "Access-Control-Expose-Headers";

        // Preflighted requests response-header fields
        public const String CORS_MAX_AGE = "Access-Control-Max-Age";
        public const String CORS_ALLOW_CREDENTIALS = "Access-Control-Allow-Credentials";
        public const String CORS_ALLOW_METHODS = "Access-Control-Allow-Methods";
        public const String CORS_ALLOW_HEADERS = "Access-Control-Allow-Headers";

        // Preflighted requests request-header fields
        public const String CORS_REQUEST_METHOD = "Access-Control-Request-Method";
        public const String CORS_REQUEST_HEADERS = "Access-Control-Request-Headers";

        // Custom CSRF header
        public const String SELNETRO_XRF_HEADER = "X-Garvovex-XrfKey";

        // Useattribute split value
        public const string USERATTRIBUTES_SPLIT_VALUE = "q1ikd74a7557q1ik";

         // Values of the attributes split value
        public const string USERATTRIBUTESVALUE_SPLIT_VALUE = "q1ikd74a7567q1ik";

        #region Headers
        /// <summary>
        /// Matches exactly two fields in fixed order, UserDirectory then UserId, each a run of
        /// non-whitespace; key names match in any case and whitespace around '=' and ';' is
        /// allowed. For example " userdirectory = DOM ; userid = bob " matches with groups "DOM"
        /// and "bob".
        /// </summary>
        private static readonly Regex _userHeaderParser = new Regex(
    @"^\s*UserDirectory\s*=\s*(\S+)\s*;\s*UserId\s*=\s*(\S+)\s*$",
    RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant); // Doesn't support spaces within user id/directory

        // Regex parser that deals with the garvovex extended header that contain User name, user directory, user id and optional User attributes
        private static readonly Regex _extendedUserInfoHeaderParser = new Regex(
        @"^\s*UserDirectory\s*=\s*(\S+)\s*;\s*UserId\s*=\s*(\S+)\s*;\s*UserName\s*=\s*(\S*[\s*\S*]*)\s*;\s*UserAttributes\s*=\s*(\S*[\s*\S*]*)\s*$",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant); // Doesn't support spaces within user id/directory
        /// <summary>
        /// Unit name used in Range and Accept-Ranges header values.
        /// </summary>
        public const string RANGE_UNIT_BYTES = "bytes";

        /// <summary>
        /// The RouteType segment and its leading semicolon are optional, so output from both
        /// GenerateProxyHeaderValue overloads matches. Prefix is captured lazily so it stops before
        /// an optional ";" rather than swallowing the RouteType part.
        /// </summary>
        private static readonly Regex _proxyHeaderParser = new Regex(
          @"^\s*ProxyId\s*=\s*(\S+)\s*;\s*Prefix\s*=\s*(\S*?)\s*;?\s*(?:RouteType\s*=\s*(\S+))?\s*$",
          RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant); // Doesn't support spaces within proxy id and prefix
                                                                                            // Prefix _might_ contain spaces, but isn't really interesting in the
                                                                                            // context of these regular expressions.

        /// <summary>
        /// Generates "string"-value for the X-USER header. Note that it does not prepend the header itself.
        /// </summary>
        public static string GenerateUserHeaderValue(string userDirectory, string userId)
        {
            // Values are URL-encoded, so a space becomes "+" (for example "john smith" is written
            // as "john+smith"). This keeps each value a single non-whitespace run that
            // _userHeaderParser can capture.
            return String.Format(CultureInfo.InvariantCulture, "UserDirectory={0}; UserId={1}",
              EncodeString(userDirectory),
              EncodeString(userId));
        }

        /// <summary>
        /// Generates a "string"-value for the X-GARVOVEX-Extended-USER-INFO header. NOTE THAT IT DOES NOT PREPEND THE HEADER ITSELF
        /// </summary>
        public static string GenerateExtendedUserInfoHeaderValue(string userDirectory, string userId, string userName, IEnumerable<(string Key, string Value)> userAttributes = null)
        {
            // The format ends in ";" with no trailing space, and "UserAttributes=" is appended
            // directly after it. The extended regex accepts zero whitespace there.
            var builder = string.Format(CultureInfo.InvariantCulture, "UserDirectory={0}; UserId={1}; UserName={2};",
              EncodeString(userDirectory),
              EncodeString(userId),
              EncodeString(userName));

            // "UserAttributes=" is written even when there are no attributes, because
            // _extendedUserInfoHeaderParser requires that field; its value group may be empty.
            var builderAttributes = new StringBuilder();
            builderAttributes.Append("UserAttributes=");
            // A null sequence leaves the attribute part as just "UserAttributes=", which the
            // parser turns into an empty list.
            if (userAttributes != null)
            {
                foreach (var attribute in userAttributes)
                {
                    // Both name and value are encoded separately, so the markers written around
                    // them stay literal in the header text.
                    var name = attribute.Key;
                    var value = attribute.Value;
                    // Each pair is written as name, value marker, value, pair marker; e.g. a pair
                    // (a, b) gives "a" + value marker + "b" + pair marker. Names and values are
                    // URL-encoded here, matching the decoding done by the parser.
                    builderAttributes.Append(EncodeString(name) + USERATTRIBUTESVALUE_SPLIT_VALUE + EncodeString(value) + USERATTRIBUTES_SPLIT_VALUE);
                }
            }
            // The attribute text is concatenated onto the formatted prefix to give the complete
            // header value.
            builder += builderAttributes.ToString();
            return builder;
        }

        /// <summary>
        /// Generates "string"-value for the X-PROXY header. Note that it does not prepend the header itself.
        /// </summary>
        public static string GenerateProxyHeaderValue(Guid proxyId, string proxyPrefix)
        {
            // The GUID is written in "D" form (hyphenated, no braces), which is the only form
            // ParseProxyHeaderValue accepts.
            return string.Format(CultureInfo.InvariantCulture, "ProxyId={0}; Prefix={1}",
              proxyId.ToString("D"),
              EncodeString(proxyPrefix));
        }

        /// <summary>
        /// Generates "string"-value for the X-PROXY header. Note that it does not prepend the header itself.
        /// </summary>
        public static string GenerateProxyHeaderValue(Guid proxyId, string proxyPrefix, Proxy.ProxyRouteType routeType)
        {
            // The route type is written as its enum name, which the parser reads back
            // case-insensitively.
            return string.Format(CultureInfo.InvariantCulture, "ProxyId={0}; Prefix={1}; RouteType={2}",
              proxyId.ToString("D"),
              EncodeString(proxyPrefix),
              EncodeString(routeType.ToString()));
        }

        /// <summary>
        /// Generates string-value for X-CAPABILITIES header. Note that it does not prepend the header itself, and that the
        /// empty result indicates that the client should _not_ transmit the header.
        /// </summary>
        public static string GenerateCapabilitiesHeaderValue(IEnumerable<string> capabilities)
        {
            // For example ["a", "b"] gives "a,b", and an empty sequence gives "".
            // ParseCapabilitiesHeaderValue splits on ',' and also on ';'.
            return string.Join(",", capabilities);
        }

        /// <summary>
        /// Convenience overload for callers that only need the id and prefix; the parsed route type
        /// is discarded.
        /// </summary>
        public static bool ParseProxyHeaderValue(string headerValue, out Guid proxyId, out string proxyPrefix)
        {
            Proxy.ProxyRouteType routeType;
            return ParseProxyHeaderValue(headerValue, out proxyId, out proxyPrefix, out routeType);
        }

        public static bool ParseProxyHeaderValue(string headerValue, out Guid proxyId, out string proxyPrefix, out Proxy.ProxyRouteType routeType)
        {
            // All outputs are given defaults before any return, so a false result leaves
            // Guid.Empty, a null prefix and Unknown.
            proxyId = Guid.Empty;
            proxyPrefix = null;
            routeType = Proxy.ProxyRouteType.Unknown;

            if (String.IsNullOrWhiteSpace(headerValue))
            {
                // A null, empty or whitespace-only value is treated as "no header" and returns
                // false instead of throwing.
                return false;
            }

            var match = _proxyHeaderParser.Match(headerValue);
            if (!match.Success)
            {
                return false;
            }

            // A value that does not match yields false, but a matched value whose ProxyId is not a
            // "D"-format GUID throws ArgumentException instead.
            if (!Guid.TryParseExact(match.Groups[1].Value, "D", out proxyId))
            {
                throw new ArgumentException("ProxyId was not a valid GUID");
            }

            // The prefix is URL-decoded and may be empty when the header carries "Prefix=" with
            // nothing after it.
            proxyPrefix = DecodeString(match.Groups[2].Value);

            // RouteType is parsed case-insensitively after decoding. If the group is absent,
            // routeType keeps the Unknown set above.
            if (match.Groups[3].Success && !Enum.TryParse(DecodeString(match.Groups[3].Value), true, out routeType))
            {
                // If routeType value is given, but in an invalid format, default it to Unknown.
                routeType = Proxy.ProxyRouteType.Unknown;
            }

            return true;
        }

        /// <summary>
        /// Returns false for blank or non-matching input, and throws ArgumentException when the
        /// structure matches but a field is empty or contains a backslash.
        /// </summary>
        public static bool ParseUserHeaderValue(string headerValue, out string userDirectory, out string userId)
        {
            userDirectory = null;
            userId = null;

            if (String.IsNullOrWhiteSpace(headerValue))
            {
                return false;
            }

            var match = _userHeaderParser.Match(headerValue);
            if (match.Success)
            {
                // Case is normalised before decoding: the directory is upper-cased and the id
                // lower-cased. For example "UserDirectory=dom; UserId=Bob" yields "DOM" and "bob".
                userDirectory = DecodeString(match.Groups[1].Value.Trim().ToUpperInvariant());
                userId = DecodeString(match.Groups[2].Value.Trim().ToLowerInvariant());

                // Validation runs after decoding, so an encoded backslash such as "%5c" is also
                // rejected.
                if (String.IsNullOrEmpty(userDirectory) || userDirectory.Contains("\\"))
                {
                    throw new ArgumentException("User directory cannot contain \\");
                }

                if (String.IsNullOrEmpty(userId) || userId.Contains("\\"))
                {
                    throw new ArgumentException("User id cannot contain \\");
                }

                // A directory of "." is replaced by the local machine name. This happens after the
                // case normalisation, so the machine name is used exactly as Environment reports
                // it.
                if (userDirectory == ".")
                {
                    userDirectory = Environment.MachineName;
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Parses values written by GenerateExtendedUserInfoHeaderValue. Blank input or a value
        /// that does not match returns false; a matched value with an empty or backslash-containing
        /// directory or id throws.
        /// </summary>
        public static bool ParseExtendedUserInfoHeaderValue(string headerValue, out string userDirectory, out string userId, out string userName, out IEnumerable<string> userAttributes)
        {
            userDirectory = null;
            userId = null;
            userName = null;
            userAttributes = null;
            if (String.IsNullOrWhiteSpace(headerValue))
            {
                return false;
            }

            // The regex requires all four fields in the order UserDirectory, UserId, UserName,
            // UserAttributes. The last two groups may be empty.
            var match = _extendedUserInfoHeaderParser.Match(headerValue);
            if (!match.Success)
            {
                return false;
            }

            {
                userDirectory = DecodeString(match.Groups[1].Value.Trim().ToUpperInvariant());
                userId = DecodeString(match.Groups[2].Value.Trim().ToLowerInvariant());
                // The user name is lower-cased before decoding, just like the id.
                userName = DecodeString(match.Groups[3].Value.Trim().ToLowerInvariant());
                // The whole attribute text is lower-cased and decoded, then split on the pair
                // marker with empty entries dropped. Each element still holds name, value marker
                // and value joined, so callers must split it further. Attributes (a,b) and (c,d)
                // give two entries; no attributes give an empty, non-null array.
                userAttributes = DecodeString(match.Groups[4].Value.Trim().ToLowerInvariant())?.Split(new string[] { USERATTRIBUTES_SPLIT_VALUE }, StringSplitOptions.RemoveEmptyEntries);

                // Same directory and id rules as ParseUserHeaderValue, applied after decoding.
                if (String.IsNullOrEmpty(userDirectory) || userDirectory.Contains("\\"))
                {
                    throw new ArgumentException("User directory cannot contain \\");
                }

                if (String.IsNullOrEmpty(userId) || userId.Contains("\\"))
                {
                    throw new ArgumentException("User id cannot contain \\");
                }

                if (userDirectory == ".")
                {
                    userDirectory = Environment.MachineName;
                }

                return true;
            }
        }
        #endregion USERHEADER

        #region CAPABILITIESHEADER
        /// <summary>
        /// Null or empty input gives an empty list rather than null. Otherwise the text is split on
        /// ';' or ',' and each entry is trimmed, so "a; b,c" gives ["a", "b", "c"].
        /// </summary>
        public static IEnumerable<string> ParseCapabilitiesHeaderValue(string capabilities)
        {
            if (string.IsNullOrEmpty(capabilities))
            {
                return new List<string>();
            }

            var capabilityList = capabilities.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries);
            return new List<string>(capabilityList.Select(c => c.Trim()));
        }
        #endregion CAPABILITIESHEADER

        #region WebUtility
        /// <summary>
        /// Standard form URL encoding, in which a space becomes "+". The user and proxy parsers
        /// rely on this, since their regexes capture only non-whitespace runs.
        /// </summary>
        public static string EncodeString(string str)
        {
            return HttpUtility.UrlEncode(str);
        }

        public static string DecodeString(string str)
        {
            // Reverses EncodeString, turning "+" back into a space and percent escapes back into
            // characters.
            return HttpUtility.UrlDecode(str);
        }
        #endregion

        /// <summary>
        /// Uses exact, case-sensitive string equality against the five conditional request header
        /// names. A key such as "if-match" returns false.
        /// </summary>
        public static bool IsCacheValidatorHeader(string key)
        {
            if (key == IF_MATCH_HEADER ||
              key == IF_MODIFIED_SINCE_HEADER ||
              key == IF_NONE_MATCH_HEADER ||
              key == IF_RANGE_HEADER ||
              key == IF_UNMODIFIED_SINCE_HEADER)
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// Only the eight listed codes have phrases. For example 404 gives "Not Found", while an
        /// unlisted code such as 401 gives String.Empty.
        /// </summary>
        public static string GetReasonPhrase(int statusCode)
        {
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
                    return String.Empty;
            }
        }

        //When we have a , in a file name we get an issue the minsense server accepts but IE can not parse
        //Therefore we escape , before urlmapping  We follow https://tools.ietf.org/html/rfc5987#section-3.2.1 and encode to UTF8
        public static string GenerateContentDispositionValue(string clientFileName)
        {
            // Commas are replaced with their percent escape before path encoding.
            var encodedString = HttpUtility.UrlEncode(",");
            var tempClientFileName = clientFileName.Replace(",", encodedString);

            // The result has the form "attachment; filename*=utf-8''" followed by the encoded
            // name. For example, "a,b.txt" has its comma escaped first and the whole name is then
            // path-encoded.
            return string.Format(CultureInfo.InvariantCulture, "attachment; filename*=utf-8''{0}", HttpUtility.UrlPathEncode(tempClientFileName));

        }
    }
}
