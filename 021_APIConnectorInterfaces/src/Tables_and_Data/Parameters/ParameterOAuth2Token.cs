/*
 * Holds an OAuth 2 access token and, when the implementation supports refresh, a refresh token.
 * During validation both are decrypted from the query string or from settings. When the
 * include-in-URL setting is true, AddParametersToUrl adds at most one still-encrypted token to an
 * outgoing query collection, preferring the refresh token.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{ 
    public class ParameterOAuth2Token : ParameterOAuth
    {
        public readonly IOAuth2Implementation OAuth2Implementation;
        /// <summary>
        /// Shared by all instances and handed out only through the read-only wrapper in OAuthKeys.
        /// </summary>
        private static readonly List<string> OAuth2Keys = new List<string>()
        {
            CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN,
            CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN
        };

        public string AccessToken { get; private set; }
        public string RefreshToken { get; private set; }
        public override IEnumerable<string> OAuthKeys
        {
            get { return OAuth2Keys.AsReadOnly(); }
        }

        /// <summary>
        /// Sets the key, label and connection-parameter flag, so every instance uses the default
        /// OAuth 2 key.
        /// </summary>
        public ParameterOAuth2Token(IOAuth2Implementation oAuth2)
        {
            IsConnectionParam = true;
            Label = "OAuth 2 Token";
            Key = CONSTS.OAUTH2_DEFAULT_PARAM_KEY;
            OAuth2Implementation = oAuth2;
        }

        protected override void ConfigureFromInputs(eEnvironment environment, NameValueCollection vals)
        {
            AccessToken = GetDecryptedValFromUrlOrSettings(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN, vals);

            // Without refresh support, RefreshToken is left as it was, which is null on a new
            // instance.
            if (OAuth2Implementation is IOAuth2ImplementationRefreshToken)
            {
                RefreshToken = GetDecryptedValFromUrlOrSettings(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN, vals);
            }
        }

        public override void AddParametersToUrl(NameValueCollection queryParams)
        {
            const string DEFAULT_INCLUDE_TOKEN_IN_URL = "false";
            // Only the text "true", in any letter case, turns this on; a missing setting falls
            // back to "false".
            bool includeInUrl = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.INCLUDE_OAUTH_TOKEN_IN_URL, DEFAULT_INCLUDE_TOKEN_IN_URL).ToString().ToLower() == "true";

            if (includeInUrl)
            {
                var refreshToken = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN, "").ToString();

                // Example: if a stored refresh token exists and refresh is supported, only the
                // refresh token is added; if the refresh token is empty or refresh is unsupported,
                // the code falls back to the access token.
                if (!string.IsNullOrEmpty(refreshToken) && OAuth2Implementation is IOAuth2ImplementationRefreshToken)
                {
                    queryParams.Add(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN, refreshToken);
                }
                else
                {
                    var accessToken = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN, "").ToString();
                    // An empty access token adds nothing, so the collection can come back
                    // unchanged.
                    if (!string.IsNullOrEmpty(accessToken))
                    {
                        queryParams.Add(CONSTS.WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN, accessToken);
                    }
                }
            }
        }
    }
}
