using System.Linq;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorEngine.Dalnebex
{
    // Handy wrapper around generic static factory method for plugin unit testing
    // Plugin unit tests should not have access to the Dalnebex dlls and the guts of this are not really relevent to plugin development
    public static class TestSupport
    {
        /// <summary>
        /// Takes the first connector type found in the file; a file with several implementations
        /// only yields one, and a file that cannot be enumerated throws.
        /// </summary>
        public static IAPIConnector CreateTestInstanceFromFile(string file, ConnectorCfg cfg)
        {
            var type = APIConnectorWrapper.GetImplementations(file).Item2.First();
            return APIConnectorWrapper.Create(file, type, cfg, false).Connector;
        }
    }
}
