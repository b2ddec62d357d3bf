using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
    /// <summary>
    /// Provides abstractions for Facebook Flow.
    /// </summary>
    public class FacebookFlowProvider
    {
        /// <summary>
        /// Code in the redirect for the QCS variant, token in the redirect for all other cases.
        /// </summary>
        public string Get(IConnectorContext connectorContext)
        {
            // Only the QCS variant uses a code in the redirect; every other variant gets the token
            // directly.
            if (connectorContext.ProductVariant == eProductVariant.QCS)
            {
                return "CodeInRedirect";
            }
            else
            {
                return "TokenInRedirect";
            }
        }
    }
}
