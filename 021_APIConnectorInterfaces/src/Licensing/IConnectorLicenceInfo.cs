/*
 * Read-only licence facts for one connector: its id, price band and LefAttributeName.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorInterfaces.Licensing
{
    public interface IConnectorLicenceInfo
    {
        string Id { get; }
        ePriceBand PriceBand { get; }
        string LefAttributeName { get; }
    }
}
