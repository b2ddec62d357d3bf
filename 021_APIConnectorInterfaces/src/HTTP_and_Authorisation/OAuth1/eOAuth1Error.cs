/*
 * OAuth 1 failure kinds; members take the default values zero through six in declaration order.
 */
namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1
{
	public enum eOAuth1Error
	{
		MissingCodeParameter,
		MissingParameter,
		NoStoredInfo,
		MismatchedToken,
		TokenUpgradeError,
		eOAuth1CodeIsEmptyAndConnectionHasFlagRequired,
		eCouldNotLoadGetTokenTokenAndTokenSecret
	}
}
