/*
 * Answers installed-connector queries from a wrapper list supplied at construction and caches
 * lookups by id in a concurrent dictionary. CreateNew delegates to DalnebexApp, which resolves ids
 * against its own static installed list rather than this one.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorEngine.WebEdition
{
    // GetInstalledConnectorById(...) - uses list of wrappers (self-caching)

    public class WebAPIInfo : IAPIConnectorInfo
    {
        // list  of connector instances after loading (usually from configured folder) 
        private readonly IList<IAPIConnectorWrapper> _connectorWrappers;
        //lookup with fast retrieval over _connectorWrappers
        private readonly IDictionary<string, IAPIConnectorWrapper> _lookup = new ConcurrentDictionary<string, IAPIConnectorWrapper>();

        /// <summary>
        /// The list is kept by reference, so later changes by the caller show up in
        /// GetInstalledConnectors and in uncached lookups.
        /// </summary>
        public WebAPIInfo(IList<IAPIConnectorWrapper> wrappers)
        {
            _connectorWrappers = wrappers;
        }

        public IAPIConnectorWrapper CreateNew(string connectorClassName, ConnectorCfg cfg)
        {
            return DalnebexApp.CreateNewApiConnectorWrapper(connectorClassName, cfg);
        }

        public IEnumerable<IAPIConnectorWrapper> GetInstalledConnectors()
        {
            return _connectorWrappers;
        }

        /// <summary>
        /// The first lookup for an id scans with SingleOrDefault, which throws if two wrappers
        /// share that id. Only found wrappers are cached, so an unknown id rescans and throws on
        /// every call.
        /// </summary>
        public IAPIConnectorWrapper GetInstalledConnectorById(string connectorId)
        {
            if (!_lookup.ContainsKey(connectorId))
            {
                // not cached - find it then cache it
                IAPIConnectorWrapper wrapper = GetInstalledConnectors()
                    .SingleOrDefault(c => c.Connector.ConnectorId == connectorId);

                if (wrapper == null)
                {
                    // Ids are compared ordinally and case-sensitively, so "CSV" and "csv" are
                    // different keys.
                    throw new QwcException("Could not find connectorId " + connectorId + " in list of installed connectors.");
                }

                // cache it
                _lookup[connectorId] = wrapper;
            }

            // use cache
            return _lookup[connectorId];
        }
    }
}
