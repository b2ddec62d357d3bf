/*
 * Holds the product variant chosen at startup, set once through the constructor and read-only
 * afterwards.
 */
using APIConnectorInterfaces;

namespace Garvovex.Connectors.WebPackage.Startup
{
    public class ProductConfig
    {
        public eProductVariant ProductVariant { get; }

        public ProductConfig(eProductVariant productVariant)
        {
            ProductVariant = productVariant;
        }
    }
}
