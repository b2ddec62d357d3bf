/*
 * Wraps one IConnectorSettings instance, received through the constructor, and returns that same
 * instance from every Get call without changing or copying it.
 */
using Autofac;
using APIConnectorInterfaces;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public class ConnectorSettingsService : IConnectorSettingsService
    {
        private readonly IConnectorSettings _connectorSettings;

        public IConnectorSettings Get()
        {
            return _connectorSettings;
        }

        public ConnectorSettingsService(IConnectorSettings connectorSettings)
        {
            _connectorSettings = connectorSettings;
        }

    }
}
