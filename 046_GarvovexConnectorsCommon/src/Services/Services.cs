using System.Collections.Generic;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Factories;
using Garvovex.Connectors.Common.Metadata;
using Garvovex.Connectors.Common.Source;
using Unity;
using Sdk = Garvovex.Connectors.SDK.Common;

namespace Garvovex.Connectors.Common.Services
{
    /// <summary>
    /// Empty interfaces deriving from the new SDK's let connectors keep registering and resolving
    /// this SDK's names while the base types do the work.
    /// </summary>
    public interface IConnectorMetadataService : Sdk.Services.IConnectorMetadataService
    {
    }

    public class ConnectorMetadataService : Sdk.Services.ConnectorMetadataService, IConnectorMetadataService
    {
        /// <summary>
        /// The metadata is resolved from the container by the name "ConnectorMetadata", so a
        /// connector must register it under exactly that name.
        /// </summary>
        public ConnectorMetadataService([Dependency("ConnectorMetadata")] ConnectorMetadata connectorMetadata) : base(connectorMetadata)
        {
        }
    }

    /// <summary>The source's catalog: databases, owners, tables and fields.</summary>
    public interface ISourceMetadataService
    {
        IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties);
        IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters);
        IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters);
        IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters);
        IEnumerable<NameValuePair> GetItemsByProperty(IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName);
        SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties);
    }

    public interface ITestConnectionService : Sdk.Services.ITestConnectionService
    {
    }

    /// <summary>Tests by opening the source connection (see the new SDK's).</summary>
    public class DefaultTestConnectionService : Sdk.Services.DefaultTestConnectionService, ITestConnectionService
    {
        /// <summary>
        /// Connections are opened through the given factory, so a test opens the same kind of
        /// connection a load would.
        /// </summary>
        public DefaultTestConnectionService(ISourceConnectionFactory sourceConnectionFactory) : base(sourceConnectionFactory)
        {
        }
    }

    public interface IQueryParserService
    {
        SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query);
    }

    public interface IQueryBuilderService : Sdk.Services.IQueryBuilderService
    {
    }

    public class DefaultQueryBuilderService : Sdk.Services.DefaultQueryBuilderService, IQueryBuilderService
    {
    }

    public class GetOwnerMetadataParameters : Sdk.Services.GetOwnerMetadataParameters
    {
        /// <summary>Takes the database from the "database" custom parameter.</summary>
        public static GetOwnerMetadataParameters Create(CustomParametersDictionary parameters)
        {
            // The base builds the parameters; Adapt.As returns them as this SDK's type so callers
            // keep the derived class.
            return Adapt.As<GetOwnerMetadataParameters>(Sdk.Services.GetOwnerMetadataParameters.Create(parameters));
        }
    }

    public class GetTableMetadataParameters : Sdk.Services.GetTableMetadataParameters
    {
    }

    public class GetFieldMetadataParameters : Sdk.Services.GetFieldMetadataParameters
    {
    }

    public class TableInfoCacheService : Sdk.Services.TableInfoCacheService
    {
    }
}
