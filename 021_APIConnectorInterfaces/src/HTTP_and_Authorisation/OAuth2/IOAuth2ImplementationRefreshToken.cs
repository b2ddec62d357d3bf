/*
 * Adds exchanging a refresh token for a new OAuth2Token to IOAuth2Implementation.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public interface IOAuth2ImplementationRefreshToken : IOAuth2Implementation
    {
        OAuth2Token RefreshAccessToken(string refresh_token);
    }
}
