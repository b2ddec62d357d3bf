/*
 * Finds the OAuth implementation attached to a connector's OAuth1 or OAuth2 token parameter, for
 * use by the authenticate URL and token commands. Both methods search all the parameters in the
 * connector's table set. They throw a QwcException when no such parameter exists or when it has no
 * implementation.
 */
using System.Linq;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace Garvovex.Connectors.WebPackage.Commands
{
    internal static class OAuthHelper
    {
        internal static IOAuth1Implementation GetOAuth1Impl(IAPIConnectorWrapper conn)
        {
            // SingleOrDefault throws InvalidOperationException when more than one OAuth1 token
            // parameter is present, and yields null when there is none.
            var paramBase =
                conn.Connector.GetTableSet().GetAllParameters().SingleOrDefault(a => a is ParameterOAuth1Token)
                    as ParameterOAuth1Token;

            IOAuth1Implementation oauthWrapper = paramBase?.OAuth1Implementation;
            if (oauthWrapper == null)
                throw new QwcException("Cannot get OAuth1 implementation");
            return oauthWrapper;
        }

        internal static IOAuth2Implementation GetOAuth2Impl(IAPIConnectorWrapper conn)
        {
            var paramBase =
                conn.Connector.GetTableSet().GetAllParameters().SingleOrDefault(a => a is ParameterOAuth2Token)
                    as ParameterOAuth2Token;

            IOAuth2Implementation oauthWrapper = paramBase?.OAuth2Implementation;
            if (oauthWrapper == null)
                throw new QwcException("Cannot get OAuth2 implementation");
            return oauthWrapper;
        }
    }
}
