/*
 * Describes a connector's identity and catalogue details as read-only properties: name, ID, tier,
 * version, description, help link, change log and tags.
 */
using System;
using System.Collections.Generic;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public interface IAPIConnectorMetaData
    { 


            string Name { get; }

            int Tier { get; }

            string HelpUrl { get; }


            Version Version { get; }

            string Description { get; }

            string ConnectorId { get; }

            string ChangeLog { get; }

            IEnumerable<string> Tags { get; }

        }
}
