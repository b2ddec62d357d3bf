using System.Collections.Generic;
using System.IO;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.JSON;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Source;
using GarvovexView.Qvx.QvxLibrary;
using Unity;
using Unity.Resolution;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.Factories
{
    public static class ConnectorMetadataFactory
    {
        public static ConnectorMetadata Create(Stream stream)
        {
            // The new SDK parses the stream, then the result is copied into this SDK's type.
            return Adapt.As<ConnectorMetadata>(Sdk.Factories.ConnectorMetadataFactory.Create(stream));
        }
    }

    public interface IConnectionPropertiesFactory : Sdk.Factories.IConnectionPropertiesFactory
    {
        /// <summary>
        /// Hides the base method to return this SDK's ConnectionProperties.
        /// </summary>
        new ConnectionProperties CreateFromConnectionString(string connectionString, string userId = null, string credentialsConnectionString = null);
    }

    /// <summary>
    /// Builds connection properties from the connector's declared properties (see the new SDK's);
    /// a connector overrides CreateFromJson and CreateFromPropertyMap to make its own kind.
    /// </summary>
    public class DefaultConnectionPropertiesFactory : Sdk.Factories.DefaultConnectionPropertiesFactory, IConnectionPropertiesFactory
    {
        public DefaultConnectionPropertiesFactory(IConnectorMetadataService connectorMetadataService) : base(connectorMetadataService)
        {
        }

        public new virtual ConnectionProperties CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            // JSON is flattened to a name-to-value map first, so an override of
            // CreateFromPropertyMap covers this path too.
            return CreateFromPropertyMap(GetValues(JsonUtils.ParseJson<ConnectionProperties>(json)), userId, credentialsConnectionString);
        }

        public new virtual ConnectionProperties CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString)
        {
            var connectionProperties = new ConnectionProperties();
            Initialize(connectionProperties, map, userId, credentialsConnectionString);
            return connectionProperties;
        }

        /// <summary>A connection string in JSON form ("{...}") or as "name=value;" pairs.</summary>
        public new ConnectionProperties CreateFromConnectionString(string connectionString, string userId = null, string credentialsConnectionString = null)
        {
            // Leading whitespace is ignored, so "  {...}" counts as JSON. Null and empty strings
            // go to the pair parser.
            if (!string.IsNullOrEmpty(connectionString) && connectionString.TrimStart().StartsWith("{"))
            {
                return CreateFromJson(connectionString, userId, credentialsConnectionString);
            }
            return CreateFromPropertyMap(QvxConnection.ParseConnectionString(connectionString), userId, credentialsConnectionString);
        }

        /// <summary>The properties that hold a value, by name.</summary>
        protected IDictionary<string, string> GetValues(ConnectionProperties connectionProperties)
        {
            // Keeps only the value map of what the base returns.
            return base.GetValues(connectionProperties).Values;
        }

        /// <summary>
        /// Calls from the new SDK go to the virtual members here, so a connector's overrides apply
        /// to both SDKs.
        /// </summary>
        Sdk.DataContracts.ConnectionProperties Sdk.Factories.IConnectionPropertiesFactory.CreateFromJson(string json, string userId, string credentialsConnectionString)
        {
            return CreateFromJson(json, userId, credentialsConnectionString);
        }

        Sdk.DataContracts.ConnectionProperties Sdk.Factories.IConnectionPropertiesFactory.CreateFromPropertyMap(IDictionary<string, string> map, string userId, string credentialsConnectionString)
        {
            return CreateFromPropertyMap(map, userId, credentialsConnectionString);
        }

        Sdk.DataContracts.ConnectionProperties Sdk.Factories.IConnectionPropertiesFactory.CreateFromConnectionString(string connectionString, string userId, string credentialsConnectionString)
        {
            return CreateFromConnectionString(connectionString, userId, credentialsConnectionString);
        }
    }

    public interface IConnectorSourceDataReaderFactory
    {
        /// <summary>
        /// Not derived from the new SDK's factory; DataReaderFactoryAdapter bridges the two.
        /// </summary>
        IConnectorSourceDataReader Create(ISourceConnection sourceConnection, SourceQueryDescriptor sourceQueryDescriptor);
        SourceQueryDescriptor GetDefaultQueryDescriptor(TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, GetFieldMetadataParameters parameters);
    }

    public interface ISourceConnectionFactory : Sdk.Factories.ISourceConnectionFactory
    {
        ISourceConnection Create(IConnectionProperties connectionProperties);
    }

    /// <summary>Resolves the connector's ISourceConnection with the given properties.</summary>
    public class DefaultSourceConnectionFactory : ISourceConnectionFactory
    {
        private readonly IUnityContainer container;

        public DefaultSourceConnectionFactory(IUnityContainer container)
        {
            this.container = container;
        }

        public ISourceConnection Create(IConnectionProperties connectionProperties)
        {
            // The override is matched by name: the registered ISourceConnection's constructor
            // needs a parameter named exactly "connectionProperties".
            return container.Resolve<ISourceConnection>(new ParameterOverride("connectionProperties", connectionProperties));
        }

        Sdk.Source.ISourceConnection Sdk.Factories.ISourceConnectionFactory.Create(Sdk.Metadata.IConnectionProperties connectionProperties)
        {
            // Properties not of this SDK's kind throw InvalidCastException.
            return new SourceConnectionAdapter(Create((IConnectionProperties)connectionProperties));
        }
    }
}
