/*
 * Lists the installed connectors, or fetches one by its connector ID, as IAPIConnector.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System.Collections.Generic;

namespace APIConnectorInterfaces.Qwc
{
    public interface IInstalledConnectors
    {
        IEnumerable<IAPIConnector> GetInstalledConnectors();

        IAPIConnector GetInstalledConnector(string connectorId);


    }
}
