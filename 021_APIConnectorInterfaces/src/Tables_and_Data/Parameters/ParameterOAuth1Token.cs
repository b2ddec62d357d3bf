/*
 * Holds an OAuth 1 token and token secret. During validation it decrypts both from the query
 * string or from settings. When the include-in-URL setting is true, AddParametersToUrl copies both
 * still-encrypted stored values into an outgoing query collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    public class ParameterOAuth1Token : ParameterOAuth
    {
        public readonly IOAuth1Implementation OAuth1Implementation;
        /// <summary>
        /// Shared by all instances; OAuthKeys returns a read-only wrapper, so callers cannot change
        /// this shared list.
        /// </summary>
        private static readonly List<string> OAuth1Keys = new List<string>()
        {
            CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED,
            CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED
        };

        public string Token { get; private set; }
        public string TokenSecret { get; private set; }
        public override IEnumerable<string> OAuthKeys
        {
            get { return OAuth1Keys.AsReadOnly(); }
        }

        /// <summary>
        /// Sets the key, label and connection-parameter flag, so every instance uses the default
        /// OAuth 1 key.
        /// </summary>
        public ParameterOAuth1Token(IOAuth1Implementation oAuth1)
        {
            IsConnectionParam = true;
            Label = "OAuth 1 Token";
            Key = CONSTS.OAUTH1_DEFAULT_PARAM_KEY;
            OAuth1Implementation = oAuth1;
        }

        protected override void ConfigureFromInputs(eEnvironment environment, NameValueCollection vals)
        {
            Token = GetDecryptedValFromUrlOrSettings(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED, vals);
            TokenSecret = GetDecryptedValFromUrlOrSettings(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED, vals);
        }

        public override void AddParametersToUrl(NameValueCollection queryParams)
        {
            const string DEFAULT_INCLUDE_TOKEN_IN_URL = "false";
            // Only the text "true", in any letter case, turns this on; a missing setting falls
            // back to "false".
            bool includeInUrl = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.INCLUDE_OAUTH_TOKEN_IN_URL, DEFAULT_INCLUDE_TOKEN_IN_URL).ToString().ToLower() == "true";

            if (includeInUrl)
            {
                var token = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED, "").ToString();
                var tokenSecret = Settings.GetSetting(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED, "").ToString();

                // Both keys are added even when a stored value is empty, and the values come from
                // settings rather than from the decrypted Token and TokenSecret properties.
                queryParams.Add(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED, token);
                queryParams.Add(CONSTS.WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED, tokenSecret);
            }
        }
    }
}
