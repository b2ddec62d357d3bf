using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System.Net;
using System.Security.Cryptography;
using System.Text;

using APIConnectorInterfaces.Exceptions;

using static APIConnectorInterfaces.Helpers;

using Newtonsoft.Json;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    /// <summary>
    /// https://tools.ietf.org/html/rfc5849
    /// </summary>
    public class OAuth1Helper
    {
        /// <summary>
        /// One encoder serves header, signature and URL values, so all three encode the same way.
        /// </summary>
        private readonly RFC3986Encoder _encoder = new RFC3986Encoder();
        /// <summary>
        /// Not readonly, so the test setters below can swap in a fixed nonce and clock and get
        /// repeatable signatures.
        /// </summary>
        private INonceProvider _nonceProvider = new DefaultNonceProvider();
        private ITotalUnixSecondsProvider _totalUnixSecondsProvider = new DefaultTotalUnixSecondsProvider();


        #region ===== NONCE ======
        private readonly string _consumerKey;
        private readonly string _consumerSecret;
        /// <summary>
        /// Read afresh for each header, giving a new nonce per signed request.
        /// </summary>
        private  string Nonce => _nonceProvider.Nonce;

        public void SetNonceProviderForTest(INonceProvider nonceProvider)

        {

            _nonceProvider = nonceProvider;

        }



        #endregion

        #region ===== TIMESTAMP ======

        private int TotalSecondsSinceUnixEpoch => _totalUnixSecondsProvider.TotalUnixSeconds;



        public void SetTotalUnixSecondsProviderForTest(ITotalUnixSecondsProvider totalUnixSecondsProvider)

        {

            _totalUnixSecondsProvider = totalUnixSecondsProvider;

        }

        #endregion





        public OAuth1Helper(string consumerKey, string consumerSecret)

        {

            this._consumerKey = consumerKey;

            this._consumerSecret = consumerSecret;

        }



        /// <summary>

        /// Builds an OAuth authorisation header string suitable for for getting an oauth_token

        /// </summary>

        /// <param name="httpMethod"></param>

        /// <param name="uri">The URI, not including query parameters</param>

        /// <param name="redirectUri">Where we'll be going after the initial HTTP request is completed</param>

        /// <returns></returns>

        public string BuildHeader(string httpMethod, string uri, string redirectUri)

        {

            // Build the GET Header.

            var oAuthParameters = new SortedDictionary<string, string>()

            {

                { "oauth_callback", redirectUri },

            };



            // Calls for the OAuth1 REQUEST TOKEN will need NO URI parameters
            return BuildHeaderInternal(oAuthParameters, new Dictionary<string, string>(), new Dictionary<string, string>(), httpMethod, uri, "");

        }



        /// <summary>

        /// Builds an OAuth authorisation header string suitable for any generic call.
        /// 
        /// Note that if you need to add additional parameters to the header (for example, 'callback_url'), they should be set in the

        /// 'oAuthParameters' dictionary, and not the 'uriParameters' dictionary.  The set will encode the 'oAuthParameters'.

        /// </summary>

        /// <param name="httpMethod">GET, PUT, POST</param>

        /// <param name="uri">The URI, not including query parameters</param>

        /// <param name="token">The OAuth token (from config, or just received)</param>

        /// <param name="tokenSecret">The OAuth token secret (from config, or just received)</param>

        /// <returns></returns>

        public string BuildHeader(string httpMethod, string uri, string token, string tokenSecret)

        {

            // Only oauth_token is supplied here. BuildHeaderInternal adds the rest and signs with
            // tokenSecret.
            var oAuthParameters = new SortedDictionary<string, string>

            {

                { "oauth_token", token }

            };



            // Calls that are just token requests - NO URI parameters will be needed
            return BuildHeaderInternal(oAuthParameters, new Dictionary<string, string>(), new Dictionary<string, string>(), httpMethod, uri, tokenSecret);

        }



        /// <summary>.
        /// Builds and OAuth header for general purpose API calls.
        /// 
        /// Note that if you need to add additional parameters (for example, 'callback_url'), they should be set in the

        /// 'oAuthParameters' dictionary, and not the 'uriParameters' dictionary.  The set will encode the 'oAuthParameters'.

        /// </summary>

        /// <param name="oAuthParameters">Dictionary of the OAuth1 parameters</param>

        /// <param name="uriParameters">Dictionary of parameters needed to make the API call, or parameters already in the URI</param>

        /// <param name="httpMethod">GET, PUT, POST</param>

        /// <param name="tokenSecret">May be empty</param>

        /// <returns></returns>

        private string BuildHeaderInternal(IDictionary<string, string> oAuthParameters, IDictionary<string, string> uriParameters, IDictionary<string, string> postParameters, string httpMethod, string uri, string tokenSecret = "")

        {
            // Add throws ArgumentException if the caller already put any of these keys in. The
            // caller's dictionary is changed in place, so it cannot be reused for a second header.
            oAuthParameters.Add("oauth_consumer_key", _consumerKey);
            oAuthParameters.Add("oauth_nonce", Nonce);
            oAuthParameters.Add("oauth_signature_method", "HMAC-SHA1");
            oAuthParameters.Add("oauth_timestamp", TotalSecondsSinceUnixEpoch.ToString());
            oAuthParameters.Add("oauth_version", "1.0");

            // Calls in OAuth1 flow - Post Parameters need to be included in the signature
            var signature = GenerateSignature(httpMethod, uri, oAuthParameters, uriParameters, postParameters, _consumerSecret, tokenSecret);

            // The signature is added only after signing, since it cannot sign itself.
            oAuthParameters.Add("oauth_signature", signature);

            var header = SortParametersAndBuildHeader(oAuthParameters);
            return header;

        }



        /// <summary>

        /// https://developer.twitter.com/en/docs/authentication/oauth-1-0a/authorizing-a-request

        ///

        /// The header begins with the "OAuth" scheme, followed by the sorted oauth_* parameters, comma-delimited,

        /// with each key and value percent-encoded and each value in double quotes.

        /// </summary>

        /// <param name="oAuthParameters"></param>

        /// <returns></returns>

        private string SortParametersAndBuildHeader(IDictionary<string, string> oAuthParameters)

        {

            // Copying into a sorted dictionary makes the header order independent of how the
            // caller's dictionary orders its keys.
            var sortedParams = new SortedDictionary<string, string>();

            foreach (string key in oAuthParameters.Keys)

            {

                sortedParams.Add(key, oAuthParameters[key]);

            }

            // Google Adwords initial OAuth Header Request Failing.

            // There should be one space only between OAuth and the first parameter.

            //             See  https://oauth.net/core/1.0/#rfc.section.5.4.1 section 5.4.1

            //             for the full (and simple) details.


            var parameterBasedHeader = "OAuth " +

                                 string.Join(", ", sortedParams.Select(a => _encoder.Encode(a.Key) + "=\"" + _encoder.Encode(a.Value) + "\"").ToArray());



            return parameterBasedHeader;

        }



        /// <summary>

        /// https://dev.twitter.com/oauth/obtain_user_token

        /// 

        /// Need 'callback_url' for some OAuth1 flows.  It seems the 'callback_url'

        /// needs to go into the 'oAuthParameters' to get the signature to work.

        /// </summary>

        public string GenerateSignature(string httpMethod, string url, IDictionary<string, string> oAuthParameters, IDictionary<string, string> uriParameters, IDictionary<string, string> postParameters, string consumerSecret, string tokenSecret)

        {

            // Recreate the Uri from scratch, so we sign only the scheme, host and path.

            var incomingUri = new Uri(url);

            // GetLeftPart drops the query and fragment, so query values are signed only if passed
            // in uriParameters. Uri also lower-cases scheme and host and omits a default port.
            var uri = incomingUri.GetLeftPart(UriPartial.Path);



            // http://hueniverse.com/2008/10/beginners-guide-to-oauth-part-iv-signature-generation/

            var parameters = new SortedDictionary<string, string>(StringComparer.Ordinal);



            // Keys are encoded before sorting, so the order follows the encoded names. A key
            // present in more than one dictionary makes Add throw.
            foreach (string key in oAuthParameters.Keys)

            {

                parameters.Add(_encoder.Encode(key), _encoder.Encode(oAuthParameters[key]));

            }



            foreach (string key in uriParameters.Keys)

            {

                parameters.Add(_encoder.Encode(key), _encoder.Encode(uriParameters[key]));

            }



            foreach (string key in postParameters.Keys)

            {

                parameters.Add(_encoder.Encode(key), _encoder.Encode(postParameters[key]));

            }



            // Parameters are separated by & and are presented in key=value format.

            var paramString = string.Join("&", parameters.Select(a => a.Key + "=" + a.Value).ToArray());



            // Values end up encoded twice: a space in a value becomes "%20" in paramString and
            // "%2520" here.
            var fullRequest = httpMethod.ToUpper() + "&" + _encoder.Encode(uri) + "&" + _encoder.Encode(paramString);



            // EXT773 - this is the other part of the string the algo works on

            var fullSigningKey = _encoder.Encode(consumerSecret) + "&" + _encoder.Encode(tokenSecret);



            // ASCII loses nothing, since both strings hold only percent-encoded text and the
            // method name. Example key: consumer secret "cs" with an empty token secret gives
            // "cs&".
            var encoding = System.Text.Encoding.ASCII;

            using (var hmacshA1 = new HMACSHA1(encoding.GetBytes(fullSigningKey)))

            {

                var signedBytes = hmacshA1.ComputeHash(encoding.GetBytes(fullRequest));

                // An HMAC-SHA1 hash is 20 bytes, so the signature is always 28 Base64 characters.
                // It is encoded again when it goes into the header.
                return Convert.ToBase64String(signedBytes);

            }

        }



        #region ===== CREATION OF REQUEST ======

        /// <summary>
        /// Creates a request to a URL, using any defined HTTP verb.  For a POST with a payload, the payload is

        /// written as JSON to the request body.

        /// </summary>

        /// <param name="urlParameters">These will normally be passed again in the 'jsonPayload'.  This is just so we can build a valid Authorisation string</param>

        public HttpWebRequest CreateRequest(string httpMethod, string uri, IDictionary<string, string> urlParameters, string jsonPayload, string token, string tokenSecret)

        {

            // Added TokenSecret reqd for general API calls too

            var oAuthParameters = new SortedDictionary<string, string>

            {

                { "oauth_token", token }

            };



            // URL parameters are signed. The JSON body is not, because no post parameters are
            // passed.
            var authorisationHeader = BuildHeaderInternal(oAuthParameters, urlParameters, new Dictionary<string, string>(), httpMethod, uri, tokenSecret);



            // BuildUri appends the same URL parameters that were signed, so signature and query
            // agree.
            var request = BuildRequest(BuildUri(uri, urlParameters), httpMethod, authorisationHeader);



            // Only a POST with a non-empty payload gets a body; other verbs send none.
            if (httpMethod.ToUpper().Equals("POST") && !string.IsNullOrEmpty(jsonPayload))

            {

                // Must be set before GetRequestStream, since HttpWebRequest refuses header changes
                // once writing has started.
                request.ContentType = "application/json";



                using (var s = request.GetRequestStream())

                {

                    var postBytes = Encoding.UTF8.GetBytes(jsonPayload);

                    s.Write(postBytes, 0, postBytes.Length);

                }

            }



            return request;

        }

        /// <summary>
        /// Appends the encoded URL parameters to the URI.

        /// </summary>
        private string BuildUri(string uri, IDictionary<string, string> urlParameters)
        {
            // Only values are encoded. Keys are appended as given and must already be URL-safe.
            var encodedUrl = string.Join("&",
                                         urlParameters.Select(a => a.Key + "=" + _encoder.Encode(a.Value)).ToArray());



            // With no parameters the URI is returned unchanged, without a trailing "?".
            if (!string.IsNullOrEmpty(encodedUrl))
            {
                return uri + "?" + encodedUrl;

            }

            return uri;

        }

        /// <summary>

        /// Send a request to a URL, using the given HTTP verb and an empty body.

        /// </summary>



        // 'uri' has to be in encoded form

        public static HttpWebResponse SendRequest(string uri, string httpMethod, string authorizationHeader)

        {

            var httpWebRequest = BuildRequest(uri, httpMethod, authorizationHeader);

            // An explicit zero makes a bodiless POST still send a Content-Length header.
            httpWebRequest.ContentLength = 0;



            // HttpWebRequest throws WebException for error statuses, so only successful responses
            // come back from here. The caller owns the response and must dispose it.
            var webResponse = (HttpWebResponse)httpWebRequest.GetResponse();

            return webResponse;

        }



        public static HttpWebResponse SendRequest(string uri, string httpMethod, string authorizationHeader, string parameters)

        {

            var httpWebRequest = BuildRequest(uri, httpMethod, authorizationHeader);

            // parameters must already be form-encoded; they are written as given, in UTF-8.
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";



            var byteParameters = Encoding.UTF8.GetBytes(parameters);

            using (var stream = httpWebRequest.GetRequestStream())

            {

                stream.Write(byteParameters, 0, byteParameters.Length);

            }



            var webResponse = (HttpWebResponse)httpWebRequest.GetResponse();

            return webResponse;

        }



        private static HttpWebRequest BuildRequest(string uri, string httpMethod, string authorizationHeader)
        {
            var webRequest = Web.CreateWebRequestWithProxyAndOtherDefaults(uri);

            webRequest.Method = httpMethod;
            webRequest.Accept = "*/*";
            // The header value is used exactly as built; nothing here encodes or checks it.
            webRequest.Headers.Add("Authorization", authorizationHeader);

            return webRequest;

        }



        #endregion



    }
}
