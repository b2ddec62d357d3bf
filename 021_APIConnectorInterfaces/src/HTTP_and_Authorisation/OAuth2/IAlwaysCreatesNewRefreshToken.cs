/*
 * Declares a read-only validity period for refresh tokens, counted in days.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public interface IAlwaysCreatesNewRefreshToken
    {
        int ValidityOfRefreshTokenDays { get; }
    }
}
