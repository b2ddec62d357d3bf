using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;
using Unity;
using Unity.Resolution;

namespace Garvovex.Connectors.SDK.Common.Factories
{
    public interface IConnectionPropertiesFactory
    {
        ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString);
        ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId = null, string credentialsConnectionString = null);
        ConnectionProperties CreateFromConnectionString(string connectionString, string userId = null, string credentialsConnectionString = null);
    }

    /// <summary>
    /// Builds connection properties from the connector's declared properties (ConnectorMetadata.xml),
    /// their defaults overridden by the given values and then by the credentials.
    /// </summary>
    public class DefaultConnectionPropertiesFactory : IConnectionPropertiesFactory
    {
        protected readonly IConnectorMetadataService connectorMetadataService;

        public DefaultConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService)
        {
            this.connectorMetadataService = connectorMetadataService;
        }

        /// <summary>
        /// The JSON's values go through the property map; the pairs of its name/value pair
        /// properties, which a map cannot carry, go along as an encrypted string.
        /// </summary>
        public virtual ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            // The parsed object serves only to collect values. The result is rebuilt from the
            // connector's declared properties.
            var values = GetValues(JsonUtils.ParseJson<ConnectionProperties>(json));
            // Name/value pairs cannot ride in the string map, so they travel as a separate string
            // that Initialize decodes.
            return CreateFromPropertyMap(values.Values, userId, credentialsConnectionString, values.GetEncryptedNameValuePairsString());
        }

        public virtual ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId = null, string credentialsConnectionString = null)
        {
            // With no pair string, name/value pair properties keep their declared pairs.
            return CreateFromPropertyMap(map, userId, credentialsConnectionString, null);
        }

        /// <summary>nvpCredentialsString: the pairs of the name/value pair properties (PropertyValues.GetEncryptedNameValuePairsString), or null.</summary>
        public virtual ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString, string nvpCredentialsString)
        {
            var properties = new ConnectionProperties();
            Initialize(properties, map, userId, credentialsConnectionString, nvpCredentialsString);
            return properties;
        }

        /// <summary>A connection string in JSON form ("{...}") or as "name=value;" pairs.</summary>
        public ConnectionProperties CreateFromConnectionString(string connectionString, string userId = null, string credentialsConnectionString = null)
        {
            // Leading whitespace is ignored, so "  {...}" is still JSON. Null, empty and
            // "host=x;port=1" style text go to the name=value parser.
            if (!string.IsNullOrEmpty(connectionString) && connectionString.TrimStart().StartsWith("{"))
            {
                return CreateFromJson(connectionString, userId, credentialsConnectionString);
            }
            return CreateFromPropertyMap(QvxConnection.ParseConnectionString(connectionString), userId, credentialsConnectionString);
        }

        protected void Initialize(ConnectionProperties connectionProperties, IDictionary<string, string> map, string userId, string credentialsConnectionString)
        {
            Initialize(connectionProperties, map, userId, credentialsConnectionString, null);
        }

        /// <summary>
        /// The declared properties (with those of the source configuration the map's selection
        /// property names, which becomes the SetKey), their values set from the map, then from the
        /// credentials; the name/value pair properties get their pairs from nvpCredentialsString.
        /// </summary>
        protected virtual void Initialize(ConnectionProperties connectionProperties, IDictionary<string, string> map, string userId, string credentialsConnectionString, string nvpCredentialsString)
        {
            var setId = connectorMetadataService.GetSourceConfigurationSetId();
            // SetKey must be set first, because the declared property list depends on it. For
            // example, with set id "source" and map entry source=B, SetKey is "B". A null set id
            // or no such entry gives null.
            connectionProperties.SetKey = setId != null && map != null && map.TryGetValue(setId, out var setKey) ? setKey : null;
            connectionProperties.PropertiesList = connectorMetadataService.GetConnectorProperties(connectionProperties.SetKey);
            connectionProperties.UserId = userId;
            if (map != null)
            {
                // Map values go in after the list exists, overriding the declared defaults.
                foreach (var pair in map)
                {
                    connectionProperties.SetValue(pair.Key, pair.Value);
                }
            }
            // Applied after the map, so a credential wins over a map value of the same name.
            foreach (var pair in QvxConnection.ParseConnectionString(credentialsConnectionString))
            {
                connectionProperties.SetValue(pair.Key, pair.Value);
            }
            var nameValuePairs = PropertyValues.DecryptNameValuePairs(nvpCredentialsString);
            foreach (var property in connectionProperties.PropertiesList.OfType<NameValuePairCollectionProperty>())
            {
                // Only properties named in the decoded pairs change. The others keep what they
                // had.
                if (nameValuePairs.TryGetValue(property.Name, out var pairs)) property.NameValuePairs = pairs;
            }
        }

        /// <summary>The properties that hold a value, by name, and the pairs of the name/value pair properties.</summary>
        protected PropertyValues GetValues(ConnectionProperties connectionProperties)
        {
            var result = new PropertyValues();
            // A null object or a null list gives an empty result.
            foreach (var property in connectionProperties?.PropertiesList ?? new List<Property>())
            {
                // Null entries and unnamed ones are skipped, since the name is the key.
                if (property?.Name == null) continue;
                // Properties without a value are left out. For a repeated name the later value
                // wins.
                if (property.Value != null) result.Values[property.Name] = property.Value;
                // Empty or null pair collections are left out.
                if (property is NameValuePairCollectionProperty collection && collection.NameValuePairs != null && collection.NameValuePairs.Count > 0)
                {
                    result.NameValuePairs[property.Name] = collection.NameValuePairs;
                }
            }
            return result;
        }
    }

    public interface IConnectorSourceDataReaderFactory
    {
        /// <summary>selectProperties: the select dialog's property values for this query, when it has any.</summary>
        IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor, IEnumerable<Property> selectProperties = null);
        SourceQueryDescriptor GetDefaultQueryDescriptor(ICommandContext commandContext, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters);
    }

    public interface ISourceConnectionFactory
    {
        ISourceConnection Create(IConnectionProperties connectionProperties);
    }

    /// <summary>Resolves the connector's ISourceConnection with the given properties.</summary>
    public class DefaultSourceConnectionFactory : ISourceConnectionFactory
    {
        private readonly IUnityContainer container;
        private readonly Autofac.IContainer autofacContainer;

        /// <summary>
        /// Marks the constructor Unity uses, since the class has two.
        /// </summary>
        [InjectionConstructor]
        public DefaultSourceConnectionFactory(IUnityContainer container)
        {
            this.container = container;
        }

        public DefaultSourceConnectionFactory(Autofac.IContainer container)
        {
            autofacContainer = container;
        }

        public ISourceConnection Create(IConnectionProperties connectionProperties)
        {
            // Each constructor sets just one of the two fields. The Autofac one is checked first.
            if (autofacContainer != null)
            {
                // "connectionProperties" must match the parameter name in the ISourceConnection
                // constructor. Rename one and the given properties are no longer passed.
                return Autofac.ResolutionExtensions.Resolve<ISourceConnection>(autofacContainer, new Autofac.NamedParameter("connectionProperties", connectionProperties));
            }
            // The same name rule as the Autofac branch applies.
            return container.Resolve<ISourceConnection>(new ParameterOverride("connectionProperties", connectionProperties));
        }
    }

    public static class ConnectorMetadataFactory
    {
        public static ConnectorMetadata Create(Stream stream)
        {
            // Checked before the using block, so a missing resource gives a named error rather
            // than one from the serializer.
            if (stream == null) throw new ArgumentNullException(nameof(stream), "The connector metadata resource was not found.");
            // The stream is disposed here, whether or not reading succeeds.
            using (stream)
            {
                // Malformed XML makes XmlSerializer throw InvalidOperationException.
                return (ConnectorMetadata)new XmlSerializer(typeof(ConnectorMetadata)).Deserialize(stream);
            }
        }
    }
}
