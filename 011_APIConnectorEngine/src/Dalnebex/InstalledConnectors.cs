/*
 * Builds the set of installed connectors once, in the constructor, from
 * ConnectorFactory.GetAllConnectors. It reports each connector found and each creation error
 * through the supplied startup logger. Afterwards it only serves that fixed list, or one entry
 * looked up by connector ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Qwc;
using APIConnectorEngine.OAuth.OAuth1;

namespace APIConnectorEngine.Dalnebex
{
    public class InstalledConnectors : IInstalledConnectors
    {

        private readonly IEnumerable<IAPIConnector> _installedConnectors; 

        public InstalledConnectors(ConnectorFactory connectorFactory, ConnectorCfg cfg, Action<string> startupLogger)
        {
            _installedConnectors = connectorFactory.GetAllConnectors(cfg, out var errors);

            foreach (var c in _installedConnectors)
            {
                startupLogger(c.ConnectorId + " found.");
            }

            // Errors are keyed by connector name, and names in this list are left out of the
            // startup log.
            var errorList = new string[]
            {
                "ReferenceConnector"
            };
            foreach (var error in errors)
            {
                var connectorName = error.Key;
                var exception = error.Value;
                var msg = $"Error creating connector {connectorName}. Error: {exception}";
                if (!errorList.Contains(connectorName))
                {
                    startupLogger(msg);
                }
            }
        }

        public IEnumerable<IAPIConnector> GetInstalledConnectors()
        {
            return _installedConnectors;
        }

        public IAPIConnector GetInstalledConnector(string connectorId)
        {
            // The == comparison is ordinal and case-sensitive. SingleOrDefault throws
            // InvalidOperationException if two connectors share an ID, and a missing ID ends in
            // QwcException.
            var installedConnector = _installedConnectors.SingleOrDefault(c => c.ConnectorId == connectorId);
            if (installedConnector == null)
            {
                throw new APIConnectorInterfaces.Exceptions.QwcException("Could not find connectorId " + connectorId + " in list of installed connectors.");
            }
            return installedConnector;
        }
    }
}
