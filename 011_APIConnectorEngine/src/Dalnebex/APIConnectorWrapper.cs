using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Pairs a connector with the services instance created for it; both are fixed at construction.
    /// </summary>
    public class APIConnectorWrapper : APIConnectorInterfaces.Interfaces.IAPIConnectorWrapper
    {
        public IAPIConnector Connector { get; }
        public APIConnectorInterfaces.Interfaces.Connector_Services.IAPIConnectorServices ConnectorServices { get; }

        public APIConnectorWrapper(IAPIConnector connector, APIConnectorInterfaces.Interfaces.Connector_Services.IAPIConnectorServices connectorServices)
        {
            Connector = connector;
            ConnectorServices = connectorServices;
        }
    }


}
