/*
 * Turns JSON or a key-value map into SFDCConnectionProperties. CreateFromJson parses the JSON into
 * the typed class, flattens it into a map with the base GetValues, and then goes through
 * CreateFromPropertyMap. So both entry points fill a fresh SFDCConnectionProperties through the
 * base Initialize, with the same user id and credentials string.
 */
using System.Collections.Generic;

using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.SFDC.DataContracts;

namespace Garvovex.Connectors.SFDC
{
    public class SFDCConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        public SFDCConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService) : base(connectorMetadataService)
        {
        }

        public override ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            var connectionProperties = JsonUtils.ParseJson<SFDCConnectionProperties>(json);

            var valuesMap = GetValues(connectionProperties);

            return CreateFromPropertyMap(valuesMap, userId, credentialsConnectionString);
        }

        public override ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString)
        {
            var connectionProperties = new SFDCConnectionProperties();

            Initialize(connectionProperties, map, userId, credentialsConnectionString);

            return connectionProperties;
        }
    }
}
