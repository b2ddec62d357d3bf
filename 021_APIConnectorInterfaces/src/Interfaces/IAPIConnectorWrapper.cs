using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorInterfaces.Interfaces
{
    /// <summary>
    /// Pairs a loaded connector with the host services created for it.
    /// </summary>
    public interface IAPIConnectorWrapper
    {
        IAPIConnector Connector { get; }
        IAPIConnectorServices ConnectorServices { get; }

        /// <summary>
        /// The DLL the connector was loaded from, or null when it was created in process.
        /// </summary>
        string DLLContainingConnector { get; }

    }
}
