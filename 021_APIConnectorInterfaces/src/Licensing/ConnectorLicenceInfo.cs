/*
 * Fixed licence facts for one connector. The constructor sets the id, price band and
 * LefAttributeName once, and getter-only properties expose them.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorInterfaces.Licensing
{
    public class ConnectorLicenceInfo : IConnectorLicenceInfo
    {
        public string Id { get; }

        public ePriceBand PriceBand { get; }

        public string LefAttributeName { get; }

        public ConnectorLicenceInfo (string connectorId, ePriceBand ePriceBand, string lefAttributeName)
        {
            Id = connectorId;
            PriceBand = ePriceBand;
            LefAttributeName = lefAttributeName;
        }
    }
}
