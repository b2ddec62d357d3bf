using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.JSON;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;

namespace Garvovex.Connectors.SDK.Common.OAuth
{
    /// <summary>Where and as whom a connector signs in with OAuth 2 (authorization code grant).</summary>
    public class OAuthServer
    {
        public string AuthorizeUrl { get; set; }
        public string TokenUrl { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string RedirectUrl { get; set; }
        /// <summary>Sent as the scope parameter; empty or null sends none.</summary>
        public string RequestScope { get; set; }
    }

    public interface IOAuthTokenServerResponse
    {
        string AccessToken { get; }
        string RefreshToken { get; }
        long? ExpiresIn { get; }
    }

    /// <summary>The token endpoint's answer (RFC 6749 5.1).</summary>
    [DataContract]
    public class OAuthTokenServerResponse : IOAuthTokenServerResponse
    {
        [DataMember(Name = "access_token")]
        public string AccessToken { get; set; }

        [DataMember(Name = "refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>Seconds the access token lives; null when the server does not say.</summary>
        [DataMember(Name = "expires_in")]
        public long? ExpiresIn { get; set; }

        [DataMember(Name = "scope")]
        public string Scope { get; set; }
    }

    /// <summary>The token endpoint's error answer (RFC 6749 5.2).</summary>
    [DataContract]
    public class OAuthTokenError
    {
        [DataMember(Name = "error")]
        public string Error { get; set; }

        [DataMember(Name = "error_description")]
        public string ErrorDescription { get; set; }
    }

    /// <summary>What the connection dialog gets after sign-in: the tokens, encrypted, to keep in the connection.</summary>
    [DataContract]
    public class OAuthTokenClientResponse
    {
        [DataMember(Name = "encryptedAccessToken")]
        public string EncryptedAccessToken { get; set; }

        [DataMember(Name = "encryptedRefreshToken", EmitDefaultValue = false)]
        public string EncryptedRefreshToken { get; set; }

        [DataMember(Name = "expiresIn", EmitDefaultValue = false)]
        public long? ExpiresIn { get; set; }
    }

    /// <summary>Reads a token endpoint's answers and writes a new token into the connection.</summary>
    public interface IOAuthResponseHandler<TResponse, TError>
        where TResponse : IOAuthTokenServerResponse
        where TError : OAuthTokenError
    {
        TResponse ReadResponse(string body);
        TError ReadError(string body);
        void UpdateTokenProperties(ConnectionProperties properties, IOAuthTokenServerResponse response);
    }

    /// <summary>
    /// JSON answers; a new token goes, encrypted, into the properties tagged OAuthEncryptedAccessToken
    /// and (when the server sends one) OAuthEncryptedRefreshToken.
    /// </summary>
    public class OauthResponseHandler<TResponse, TError> : IOAuthResponseHandler<TResponse, TError>
        where TResponse : IOAuthTokenServerResponse
        where TError : OAuthTokenError
    {
        /// <summary>Set by the OAuth helper the handler serves.</summary>
        internal Func<string, string> EncryptToken { get; set; }

        public virtual TResponse ReadResponse(string body)
        {
            return JsonUtils.ParseJson<TResponse>(body);
        }

        /// <summary>Null when the body is not a JSON error.</summary>
        public virtual TError ReadError(string body)
        {
            try
            {
                return JsonUtils.ParseJson<TError>(body);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return null;
            }
        }

        public virtual void UpdateTokenProperties(ConnectionProperties properties, IOAuthTokenServerResponse response)
        {
            var accessToken = properties.GetConnectionPropertyByMetadataTag("OAuthEncryptedAccessToken");
            if (accessToken != null) accessToken.Value = EncryptToken(response.AccessToken);
            var refreshToken = properties.GetConnectionPropertyByMetadataTag("OAuthEncryptedRefreshToken");
            if (refreshToken != null && !string.IsNullOrEmpty(response.RefreshToken)) refreshToken.Value = EncryptToken(response.RefreshToken);
        }
    }

    public interface IOAuthHelper
    {
        /// <summary>The redirect URL the connectors register with their OAuth servers.</summary>
        string DefaultRedirectUrl { get; }
        string GetAuthorizeUrl(OAuthServer server, EngineCallContext engineCallContext);
        /// <summary>Exchanges the code the user got after sign-in for tokens.</summary>
        IOAuthTokenServerResponse GetToken(OAuthServer server, string code, EngineCallContext engineCallContext);
        OAuthTokenClientResponse BuildOAuthClientResponse(IOAuthTokenServerResponse response);
        T BuildOAuthClientResponse<T>(IOAuthTokenServerResponse response) where T : OAuthTokenClientResponse, new();
        /// <summary>
        /// A fresh access token from the connection's refresh token, written into the connection;
        /// unless forced, one fetched before for the same refresh token is reused while it lives; null when the
        /// connection holds no refresh token.
        /// </summary>
        string UpdateOAuthToken(ConnectionProperties properties, OAuthServer server, bool forceRefresh = false);
        string EncryptToken(string token);
        string DecryptToken(string encryptedToken);
    }

    /// <summary>
    /// OAuth 2 authorization code flow over HTTP: the authorize URL, the code and refresh token
    /// exchanges (form posts to the token URL), and the tokens kept encrypted for this user and machine.
    /// </summary>
    public class DefaultOAuthHelper<TResponse, TError> : IOAuthHelper
        where TResponse : IOAuthTokenServerResponse
        where TError : OAuthTokenError
    {
        /// <summary>The out-of-band redirect: the server shows the code for the user to paste.</summary>
        public const string OutOfBandRedirectUrl = "urn:ietf:wg:oauth:2.0:oob";
        private const int DefaultTokenLifetimeMinutes = 60;

        private readonly ICachingService cachingService;
        private readonly IOAuthResponseHandler<TResponse, TError> responseHandler;

        public DefaultOAuthHelper(ICachingService cachingService, IOAuthResponseHandler<TResponse, TError> responseHandler)
        {
            this.cachingService = cachingService;
            this.responseHandler = responseHandler;
            if (responseHandler is OauthResponseHandler<TResponse, TError> handler) handler.EncryptToken = EncryptToken;
        }

        /// <summary>The appSettings value OAuthRedirectUrl, else the out-of-band redirect.</summary>
        public virtual string DefaultRedirectUrl
        {
            get { return ConfigurationManager.AppSettings["OAuthRedirectUrl"] ?? OutOfBandRedirectUrl; }
        }

        public virtual string GetAuthorizeUrl(OAuthServer server, EngineCallContext engineCallContext)
        {
            var query = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("response_type", "code"),
                new KeyValuePair<string, string>("client_id", server.ClientId),
                new KeyValuePair<string, string>("redirect_uri", server.RedirectUrl ?? DefaultRedirectUrl),
            };
            if (!string.IsNullOrEmpty(server.RequestScope)) query.Add(new KeyValuePair<string, string>("scope", server.RequestScope));
            return server.AuthorizeUrl + (server.AuthorizeUrl.Contains("?") ? "&" : "?") + Encode(query);
        }

        public virtual IOAuthTokenServerResponse GetToken(OAuthServer server, string code, EngineCallContext engineCallContext)
        {
            return RequestToken(server, new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "authorization_code"),
                new KeyValuePair<string, string>("code", code),
                new KeyValuePair<string, string>("redirect_uri", server.RedirectUrl ?? DefaultRedirectUrl),
            });
        }

        public OAuthTokenClientResponse BuildOAuthClientResponse(IOAuthTokenServerResponse response)
        {
            return BuildOAuthClientResponse<OAuthTokenClientResponse>(response);
        }

        public T BuildOAuthClientResponse<T>(IOAuthTokenServerResponse response) where T : OAuthTokenClientResponse, new()
        {
            return new T
            {
                EncryptedAccessToken = EncryptToken(response.AccessToken),
                EncryptedRefreshToken = string.IsNullOrEmpty(response.RefreshToken) ? null : EncryptToken(response.RefreshToken),
                ExpiresIn = response.ExpiresIn,
            };
        }

        public virtual string UpdateOAuthToken(ConnectionProperties properties, OAuthServer server, bool forceRefresh = false)
        {
            var encryptedRefreshToken = properties.GetConnectionPropertyByMetadataTag("OAuthEncryptedRefreshToken")?.Value;
            // A connection that signs in otherwise (user name and password) holds none: there is nothing to update.
            if (string.IsNullOrEmpty(encryptedRefreshToken)) return null;
            var refreshToken = DecryptToken(encryptedRefreshToken);
            var cacheKey = "oauth-access-token:" + server.TokenUrl + ":" + Hash(refreshToken);

            if (!forceRefresh)
            {
                var cached = cachingService.GetObject<TResponse>(cacheKey);
                if (cached.WasFound)
                {
                    responseHandler.UpdateTokenProperties(properties, cached.Result);
                    return cached.Result.AccessToken;
                }
            }

            var response = RequestToken(server, new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("grant_type", "refresh_token"),
                new KeyValuePair<string, string>("refresh_token", refreshToken),
            });
            // A minute short of the server's lifetime, so a cached token is not handed out as it expires.
            int minutes = response.ExpiresIn.HasValue ? (int)Math.Max(0, response.ExpiresIn.Value / 60 - 1) : DefaultTokenLifetimeMinutes;
            if (minutes > 0) cachingService.SaveObject(cacheKey, response, minutes);
            responseHandler.UpdateTokenProperties(properties, response);
            return response.AccessToken;
        }

        /// <summary>Encrypted for this user on this machine (DPAPI), Base64.</summary>
        public virtual string EncryptToken(string token)
        {
            if (token == null) return null;
            return Encryption.UserDataProtection.Protect(token);
        }

        public virtual string DecryptToken(string encryptedToken)
        {
            if (string.IsNullOrEmpty(encryptedToken)) return encryptedToken;
            return Encryption.UserDataProtection.Unprotect(encryptedToken);
        }

        /// <summary>
        /// Posts the grant with the client's id and secret and the scope as a form to the token URL.
        /// An error answer throws a UserNotificationException with the server's error and description.
        /// </summary>
        protected TResponse RequestToken(OAuthServer server, List<KeyValuePair<string, string>> parameters)
        {
            parameters.Add(new KeyValuePair<string, string>("client_id", server.ClientId));
            if (!string.IsNullOrEmpty(server.ClientSecret)) parameters.Add(new KeyValuePair<string, string>("client_secret", server.ClientSecret));
            if (!string.IsNullOrEmpty(server.RequestScope)) parameters.Add(new KeyValuePair<string, string>("scope", server.RequestScope));

            var request = (HttpWebRequest)WebRequest.Create(server.TokenUrl);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            request.Accept = "application/json";
            var body = Encoding.UTF8.GetBytes(Encode(parameters));
            request.ContentLength = body.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            try
            {
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    return responseHandler.ReadResponse(ReadBody(response));
                }
            }
            catch (WebException e) when (e.Response is HttpWebResponse errorResponse)
            {
                using (errorResponse)
                {
                    var text = ReadBody(errorResponse);
                    var error = responseHandler.ReadError(text);
                    var message = error?.Error == null
                        ? (int)errorResponse.StatusCode + " " + errorResponse.StatusDescription
                        : error.Error + (string.IsNullOrEmpty(error.ErrorDescription) ? string.Empty : ": " + error.ErrorDescription);
                    throw new UserNotificationException(message) { Title = "OAuth error" };
                }
            }
        }

        private static string ReadBody(HttpWebResponse response)
        {
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static string Encode(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            return string.Join("&", parameters.Where(p => p.Value != null).Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
        }

        private static string Hash(string value)
        {
            using (var sha = SHA256.Create())
            {
                return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(value)));
            }
        }
    }
}
