/*
 * Lists the kinds of OAuth2 flow failure. MissingCodeParameter to eCouldNotParseRedirect take
 * values 0 to 7, and Unexpected is set to 10. The five names after it are aliases that share their
 * targets' values, so they add no new codes.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2
{
    public enum eOAuth2Error
    {
        MissingCodeParameter,
        MissingParameter,
        NoStoredState,
        MismatchedState,
        ExpiredState,
        ExpiryParseError,
        PkceVerifierNotFound,
        eCouldNotParseRedirect,
        Unexpected = 10,
        eOAuth2CodeIsEmptyAndConnectionHasFlagRequired = MissingCodeParameter,
        eCouldNotLoadGetTokenStoredState = NoStoredState,
        eReceivedMismatchedRedirect = MismatchedState,
        eReceivedExpiredRedirect = ExpiredState,
        eCouldNotLoadChallenge = PkceVerifierNotFound
    }
}
