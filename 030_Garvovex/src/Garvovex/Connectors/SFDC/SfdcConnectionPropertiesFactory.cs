/*
 * Builds Salesforce connection properties from JSON or from a name-value map, both ending in a new
 * SFDCConnectionProperties filled by the base factory's Initialize. CreateFromJson parses,
 * flattens and encrypts, then hands off to CreateFromPropertyMap so both paths share one
 * initialisation.
 */
using System.Collections.Generic;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SFDC.DataContracts;

namespace Garvovex.Connectors.SFDC
{
    public class SfdcConnectionPropertiesFactory : DefaultConnectionPropertiesFactory
    {
        public SfdcConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService) : base(connectorMetadataService)
        {
        }

        public override ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            // The parsed object only serves as a value source; the returned instance is a fresh
            // one built from the map.
            var connectionProperties = JsonUtils.ParseJson<SFDCConnectionProperties>(json);
            var propertyValues = GetValues(connectionProperties);
            // Derived from the same property values whose map is passed on, so the encrypted
            // string and the map describe one set of settings.
            var nvpString = propertyValues.GetEncryptedNameValuePairsString();

            return CreateFromPropertyMap(propertyValues.Values, userId, credentialsConnectionString, nvpString);
        }

        public override ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString, string nvpString)
        {
            var connectionProperties = new SFDCConnectionProperties();

            Initialize(connectionProperties, map, userId, credentialsConnectionString, nvpString);

            return connectionProperties;
        }
    }
}
