/*
 * Builds DataMarketConnectionProperties either from JSON or from a name-to-value map, and the JSON
 * path goes through the map path. CreateFromJson parses the JSON into a temporary properties
 * object only to flatten it with the base GetValues. CreateFromPropertyMap then makes a new
 * instance and has the base Initialize fill it from the map, the user id and the credentials
 * connection string.
 */
using Garvovex.Connectors.Common;
using Garvovex.Connectors.DataMarket.DataContracts;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Services;
using System.Collections.Generic;
using Garvovex.Connectors.Common.JSON;

namespace Garvovex.Connectors.DataMarket
{
    public class DataMarketConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        public DataMarketConnectionPropertiesFactory(
            IConnectorMetadataService connectorMetadataService
        ) : base(
            connectorMetadataService
        )
        {
        }

        public override Garvovex.Connectors.Common.DataContracts.ConnectionProperties CreateFromJson(
            string json,
            string userId,
            string credentialsConnectionString)
        {
            // The parsed object is dropped after flattening, so the returned instance holds only
            // the values that GetValues emits.
            DataMarketConnectionProperties dataMarketConnectionProperties = JsonUtils.ParseJson<DataMarketConnectionProperties>(json);
            IDictionary<string, string> values = GetValues(dataMarketConnectionProperties);
            return CreateFromPropertyMap(
                values,
                userId,
                credentialsConnectionString
            );
        }

        public override Garvovex.Connectors.Common.DataContracts.ConnectionProperties CreateFromPropertyMap(
            IDictionary<string, string> map,
            string userId,
            string credentialsConnectionString)
        {
            DataMarketConnectionProperties dataMarketConnectionProperties = new DataMarketConnectionProperties();
            Initialize(dataMarketConnectionProperties, map, userId, credentialsConnectionString);

            return dataMarketConnectionProperties;
        }


    }
}
