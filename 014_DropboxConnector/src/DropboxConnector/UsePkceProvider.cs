/*
 * Decides from the product variant whether the OAuth flow uses PKCE. Desktop does not, the three
 * other listed variants do, and any other variant throws a QwcException.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;

namespace DropboxConnector
{
    public class UsePkceProvider
    {
        public bool UsePkce(IConnectorContext connectorContext)
        {
            switch (connectorContext.ProductVariant)
            {
                case eProductVariant.Desktop:
                    return false;
                case eProductVariant.Seashells:
                case eProductVariant.SeashellsStandalone:
                case eProductVariant.QCS:
                    return true;
            }
            throw new QwcException($"Unsupported product '{connectorContext.ProductVariant}");
        }
    }
}
