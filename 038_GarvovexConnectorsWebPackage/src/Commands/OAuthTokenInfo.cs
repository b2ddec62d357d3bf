/*
 * Holds the token payload that the token command returns as JSON. Two factory methods pick a
 * private constructor for OAuth1 or OAuth2 results. Each constructor encrypts the secret values
 * with the given encryptor, stamps the creation time, computes an expiry from the lifetime in
 * seconds and copies the extra UI info. The DataMember names set the JSON field names.
 */
using System;
using System.Runtime.Serialization;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace Garvovex.Connectors.WebPackage.Commands
{
    [DataContract()]
    public class OAuthTokenInfo
    {
        public static OAuthTokenInfo CreateOAuth1TokenInfo(IEncryptor paramEncryptor, 
            UpgradedTokenAndTokenSecret tokenInfo, Action<string> logWarning)
        {
            return new OAuthTokenInfo(paramEncryptor, tokenInfo, logWarning);
        }

        public static OAuthTokenInfo CreateOAuth2TokenInfo(IEncryptor paramEncryptor, 
            OAuth2Token tokenInfo, Action<string> logWarning)
        {
            return new OAuthTokenInfo(paramEncryptor, tokenInfo, logWarning);
        }

        /// <summary>
        /// This sets level 1 and fills Token and TokenSecret, while AccessToken and RefreshToken
        /// stay null.
        /// </summary>
        private OAuthTokenInfo(IEncryptor paramEncryptor, UpgradedTokenAndTokenSecret tokenInfo, Action<string> logWarning)
        {
            OAuthLevel = 1;
            Token = paramEncryptor.Encrypt(tokenInfo.Token);
            TokenSecret = paramEncryptor.Encrypt(tokenInfo.TokenSecret);
            // Both dates use local time, formatted with the library's unambiguous invariant format
            // string.
            CreatedDate = DateTime.Now.EXT_ToStringInvariant(APIConnectorInterfaces.CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING);
            ExpirationDate = GetExpirationDateString(tokenInfo.ExpiresInSeconds, logWarning);
            ExtraInfoForUI = tokenInfo.ExtraInfoForUI;
        }

        /// <summary>
        /// This sets level 2 and fills only one of RefreshToken and AccessToken, while Token and
        /// TokenSecret stay null. For example, a result that carries both tokens stores only the
        /// encrypted refresh token.
        /// </summary>
        private OAuthTokenInfo(IEncryptor paramEncryptor, OAuth2Token tokenInfo, Action<string> logWarning)
        {
            OAuthLevel = 2;

            // Refresh token has preference over access token as best practice
            // If no refresh token is present, use access token
            if (!string.IsNullOrEmpty(tokenInfo.refresh_token))
            {
                RefreshToken = paramEncryptor.Encrypt(tokenInfo.refresh_token);
            }
            else
            {
                AccessToken = paramEncryptor.Encrypt(tokenInfo.access_token);
            }

            CreatedDate = DateTime.Now.EXT_ToStringInvariant(APIConnectorInterfaces.CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING);
            ExpirationDate = GetExpirationDateString(tokenInfo.expires_in_seconds, logWarning);
            ExtraInfoForUI = tokenInfo.ExtraInfoForUI;
        }

        /// <summary>
        /// Only the two constructors set this value, to 1 or 2; the private setter stops callers
        /// from changing it.
        /// </summary>
        [DataMember(Name = "oAuthLevel")]
        public int OAuthLevel { get; private set; }

        [DataMember(Name = "token")]
        public string Token { get; set; }

        [DataMember(Name = "tokenSecret")]
        public string TokenSecret { get; set; }

        [DataMember(Name = "accessToken")]
        public string AccessToken { get; set; }

        [DataMember(Name = "refreshToken")]
        public string RefreshToken { get; set; }

        [DataMember(Name = "createdDate")]
        public string CreatedDate { get; set; }

        [DataMember(Name = "expirationDate")]
        public string ExpirationDate { get; set; }

        [DataMember(Name = "extraInfoForUI")]
        public string ExtraInfoForUI { get; set; }

        /// <summary>
        /// Only a positive lifetime gives a date. For example, 3600 seconds yields the current
        /// local time plus one hour, while null, zero or a negative value gives an empty string. A
        /// failure during the calculation is passed to logWarning and also yields an empty string.
        /// </summary>
        private string GetExpirationDateString(int? expirationInSeconds, Action<string> logWarning)
        {
            string expirationDateStr = String.Empty;
            if (expirationInSeconds != null && expirationInSeconds > 0)
            {
                // A very large expiration time can make the date calculation throw.
                try
                {
                    var expirationDate = DateTime.Now.Add(TimeSpan.FromSeconds(expirationInSeconds.Value));
                    expirationDateStr = expirationDate.EXT_ToStringInvariant(APIConnectorInterfaces.CONSTS.FormatStrings.UNAMBIGUOUS_DATE_TIME_FORMAT_STRING);
                }
                catch (Exception ex)
                {
                    logWarning($@"Error getting expiration date string ({ex.Message}).");
                }
            }

            return expirationDateStr;
        }
    }
}
