/*
 * Exception for OAuth2 failures whose message appends the error's integer value, e.g. "Invalid
 * authentication code [n]".
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    using System;

    public sealed class OAuth2Exception : Exception
    {
        private static readonly string _defaultMessage = "Invalid authentication code";

        public OAuth2Exception(eOAuth2Error error)
            : base($"{_defaultMessage} [{(int)error}]")
        {
        }
    }
}
