/*
 * Groups, as plain constants, the string keys that name Salesforce connection metadata tags.
 */
namespace Garvovex.Connectors.SFDC
{
    public class SFDCMetadataTagNames
    {
        public const string Authenticator = "authenticator";
        public const string SFDCEnvironment = "sfEnvironment";
        public const string ApiVersion = "apiVersion";
        public const string OAuthId = "oAuthId";
    }
}
