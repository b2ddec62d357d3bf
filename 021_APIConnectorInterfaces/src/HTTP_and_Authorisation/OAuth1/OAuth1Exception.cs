/*
 * Exception for OAuth1 failures whose message appends the error's integer value, e.g. "Invalid
 * authentication code [n]".
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
    using System;

    public sealed class OAuth1Exception : Exception
    {
        private static readonly string _defaultMessage = "Invalid authentication code";

        public OAuth1Exception(eOAuth1Error error)
            : base($"{_defaultMessage} [{(int)error}]")
        {
        }
    }
}
