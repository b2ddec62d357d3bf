/*
 * Contract to list installed connector wrappers, fetch one by id, or create a new one from an id
 * and a configuration.
 */
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces
{
    public interface IAPIConnectorInfo
    {
        IEnumerable<IAPIConnectorWrapper> GetInstalledConnectors();
        IAPIConnectorWrapper GetInstalledConnectorById(string connectorId);
        IAPIConnectorWrapper CreateNew(string connectorId, ConnectorCfg connectorServicesConfig);
    }
}
