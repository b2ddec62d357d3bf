namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth
{
    using System;
    using System.Linq;
    using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
    using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;

    public static class OAuthFlowHelper
    {
        private static readonly string Placeholder = "XXXXXX";

        /// <summary>
        /// Performs basic redaction of secret strings (eg Access Toekns), to prevent
        /// exposing them in logs.
        /// </summary>
        public static string Obfuscate(string sensitiveString)
        {
            // Returns the same fixed placeholder for every input, so nothing of the secret, not
            // even its length, reaches a log.
            return Placeholder;
        }


        public static void ValidateOAuth1TokenInfo(UpgradedTokenAndTokenSecret upgradedTokenAndTokenSecret, Action<string> logWarning)
        {
            // Each failed check throws through ThrowInvalidOAuth1FlowEx, so later checks never run
            // on a null token object.
            if (upgradedTokenAndTokenSecret == null)
            {
                ThrowInvalidOAuth1FlowEx(eOAuth1Error.TokenUpgradeError, "OAuth1 upgraded token is null.", logWarning);
            }

            if (string.IsNullOrEmpty(upgradedTokenAndTokenSecret.Token))
            {
                ThrowInvalidOAuth1FlowEx(eOAuth1Error.TokenUpgradeError, "OAuth1 token is empty.", logWarning);
            }

            if (string.IsNullOrEmpty(upgradedTokenAndTokenSecret.TokenSecret))
            {
                ThrowInvalidOAuth1FlowEx(eOAuth1Error.TokenUpgradeError, "OAuth1 secret is empty.", logWarning);
            }
        }



        public static void ThrowInvalidOAuth1FlowEx(eOAuth1Error error, string errorMessage, Action<string> logWarning)
        {
            // The message is logged first because the thrown exception carries only the numeric
            // error code, not this message.
            logWarning(errorMessage);
            throw new OAuth1Exception(error);
        }


        public static string ParseOAuth2Parameter(string[] parameters, string paramName, Action<string> logWarning)
        {
            return ParseOAuth2Parameter(parameters, paramName, null, logWarning);
        }

        /// <summary>
        /// OAuth2 will serve up parameters back to us in what appears to be a standardised way.
        /// We can pick out the individual parameters we need, as they'd appear in a query or post string.
        /// </summary>
        /// <param name="parameters"></param>
        /// <param name="paramName"></param>
        /// <param name="paramDefault"></param>
        /// <returns></returns>
        public static string ParseOAuth2Parameter(string[] parameters, string paramName, string paramDefault, Action<string> logWarning)
        {
            // Case-insensitive prefix match on "name=", and the first match wins. A longer name
            // that shares the prefix cannot match, because "=" must follow directly.
            var param = parameters.FirstOrDefault(a => a.ToLower().StartsWith(paramName.ToLower() + "="));
            // A missing parameter throws even when a default is given. The default covers only an
            // empty value.
            if (param == null) ThrowInvalidOAuth2CodeEx(eOAuth2Error.MissingParameter, "Could not find OAuth2 param '" + paramName + "'", logWarning);
            // Splitting at the first "=" keeps later "=" signs in the value. Example:
            // "Access_Token=ab=c" with name "access_token" gives "ab=c".
            var index = param.IndexOf("=");
            var paramValue = param.Substring(index + 1);

            // In v3.11, Google removed the expires_in parameter.  We should replace it with a default.

            if (string.IsNullOrEmpty(paramValue) && paramDefault != null)
            {
                logWarning("No value found for '" + paramName + "', setting to default.");
                paramValue = paramDefault;
            }

            return paramValue;
        }


        public static string ParseOAuth2AccessToken(string[] parameters, Action<string> logWarning)
        {
            var accessToken = ParseOAuth2Parameter(parameters, "access_token", logWarning);

            var expiresIn = string.Empty;
            // This lookup is case-sensitive, unlike ParseOAuth2Parameter, and SingleOrDefault
            // throws if two parameters start with "expires_in=".
            if (parameters.Any(p => p.StartsWith("expires_in=")))
            {
                var parts = parameters.SingleOrDefault(p => p.StartsWith("expires_in=")).Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                // "expires_in=3600" splits into two parts. An empty value, or a value holding
                // another "=", does not, and leaves expiresIn empty.
                if (parts.Length == 2)
                {
                    expiresIn = parts[1];
                }
            }

            // Example: "access_token=abc&expires_in=3600", or "access_token=abc&expires_in=" when
            // no expiry came back. Values are not re-encoded.
            return "access_token=" + accessToken + "&expires_in=" + expiresIn;
        }



        public static void ValidateOAuth2Token(OAuth2Token token)
        {
            if (token == null)
            {
                throw new Exception("OAuth2 token is null.");
            }

            // A token holding only a refresh token passes. Only a token with neither is rejected.
            if (string.IsNullOrEmpty(token.access_token) && string.IsNullOrEmpty(token.refresh_token))
            {
                throw new Exception("Either an OAuth2 access token or refresh token must be set.");
            }
        }


        public static void ThrowInvalidOAuth2CodeEx(eOAuth2Error error, string errorMessage, Action<string> logWarning)
        {
            logWarning(errorMessage);
            throw new OAuth2Exception(error);
        }

        /// <summary>
        /// Builds a log message, including error details (if available) from an exception.
        /// </summary>
        public static string GetLogMessageWithDetails(string message, Exception ex)
        {
            // The exception's full text, stack trace included, comes first. Web response details
            // are added only when a web exception is found in it.
            string ret = $"{message}: {ex}";

            var webDetails = WebExceptionDetails.FindAndParseWebException(ex);
            if (webDetails != null)
            {
                ret += Environment.NewLine + "Details: " +
                       webDetails.GetAsSummaryString(", ", false);
            }

            return ret;
        }
    }
}
