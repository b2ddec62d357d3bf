/*
 * Decides from the connector's product variant whether the Google OAuth2 flow uses PKCE. QCS
 * returns false, three named variants return true, and any other variant throws, so adding a
 * variant requires a new case here.
 */
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.OAuth2Implementations
{
    /// <summary>
    /// Helper class to support unit testing.
    /// </summary>
    public class GoogleUsePkceProvider
    {
        public bool UsePkce(IConnectorContext connectorContext)
        {
            switch (connectorContext.ProductVariant)
            {
                case eProductVariant.QCS:
                    // QCS Credentials are not commit-safe
                    return false;
                case eProductVariant.Standalone:
                case eProductVariant.QSEoK:
                case eProductVariant.QSEoW:
                    // Credentials are commit-safe
                    return true;
                default:
                    // Reached for any enum value not listed above, including ones added later.
                    throw new QwcException($"Unsupported product '{connectorContext.ProductVariant}");
            }
        }
    }
}
