/*
 * Exposes a single read-only attribute name for implementers to supply.
 */
namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface ILefMetadata
    {
        string LefAttributeName { get; }
    }
}
