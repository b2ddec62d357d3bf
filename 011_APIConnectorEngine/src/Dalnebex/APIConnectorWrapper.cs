using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        public string DLLContainingConnector { get; private set; }

        public APIConnectorWrapper(IAPIConnector connector, APIConnectorInterfaces.Interfaces.Connector_Services.IAPIConnectorServices connectorServices)
        {
            Connector = connector;
            ConnectorServices = connectorServices;
        }

        /// <summary>
        /// The connector types a DLL holds, or null (with the error traced) when it cannot be
        /// loaded or holds none.
        /// </summary>
        public static Tuple<Assembly, IEnumerable<Type>> GetImplementations(string file)
        {
            try
            {
                var assembly = Assembly.LoadFrom(file);
                var types = assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract && typeof(IAPIConnector).IsAssignableFrom(t)).ToList();
                return types.Any() ? Tuple.Create(assembly, (IEnumerable<Type>)types) : null;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.TraceError("Could not load connectors from " + file + ": " + ex);
                return null;
            }
        }

        /// <summary>
        /// Creates and initialises a connector of type from file; forListing leaves its cache
        /// out, as listing only reads its metadata.
        /// </summary>
        public static APIConnectorWrapper Create(string file, Type type, ConnectorCfg cfg, bool forListing)
        {
            var connector = (IAPIConnector)Activator.CreateInstance(type);
            var services = new APIConnectorServices(forListing ? null : connector as IRequireACache, cfg);
            connector.Initialise(services, cfg.ConnectorContext);
            return new APIConnectorWrapper(connector, services) { DLLContainingConnector = file };
        }
    }


}
