/*
 * Turns ODBC connection settings, given either as JSON or as a name-value map, into validated
 * connection properties. The JSON path parses and collects the values, builds an encrypted
 * name-value string, and then calls the map path. The map path fills a new object through the base
 * Initialize, attaches the drivers reported by the driver service, and checks the property values.
 */
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using System.Linq;
using System.Collections.Generic;

namespace Garvovex.Connectors.Odbc
{
    public class OdbcConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        private readonly OdbcDriverService _service;

        public OdbcConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService, OdbcDriverService service) 
            : base(connectorMetadataService)
        {
            _service = service;
        }

        public override ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            var connectionProperties = json.ParseJson<OdbcConnectionProperties>();

            var propVal = GetValues(connectionProperties);

            var nvpString = propVal.GetEncryptedNameValuePairsString();

            // The credentials connection string is passed in as the password argument of the map
            // path.
            return CreateFromPropertyMap(propVal.Values, userId, credentialsConnectionString, nvpString);
        }

        public override ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string password, string nvpString)
        {
            var connectionProperties = new OdbcConnectionProperties();
            Initialize(connectionProperties, map, userId, password, nvpString);
            // The driver list is read from the service on every call and is set before
            // CheckPropertyValues runs.
            connectionProperties.Drivers = _service.GetDrivers().ToArray();
            connectionProperties.CheckPropertyValues(true);
            return connectionProperties;
        }
    }
}
