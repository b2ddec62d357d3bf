using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Properties;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;
using Unity;

namespace Garvovex.Connectors.SDK.Common.Services
{
    public interface IConnectorMetadataService
    {
        ConnectorMetadata GetConnectorMetadata();

        /// <summary>Copies of the declared connection properties, so callers may set their values.</summary>
        List<Property> GetConnectionProperties();
    }

    public class ConnectorMetadataService : IConnectorMetadataService
    {
        private readonly ConnectorMetadata connectorMetadata;

        public ConnectorMetadataService([Dependency("ConnectorMetadata"), Autofac.Features.AttributeFilters.KeyFilter("ConnectorMetadata")] ConnectorMetadata connectorMetadata)
        {
            this.connectorMetadata = connectorMetadata;
        }

        public ConnectorMetadata GetConnectorMetadata()
        {
            return connectorMetadata;
        }

        public List<Property> GetConnectionProperties()
        {
            return connectorMetadata.ConnectionProperties.Select(p => p.Clone()).ToList();
        }
    }

    /// <summary>
    /// The source's catalog: databases, owners, tables and fields. GetTableHierarchy is optional: a
    /// source with a tree of tables adds it with this signature (see GetTablesFromHierarchyCommand).
    /// </summary>
    public interface ISourceMetadataService
    {
        IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties, EngineCallContext engineCallContext);
        IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext);
        IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, EngineCallContext engineCallContext);
        IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters, EngineCallContext engineCallContext);
        /// <summary>The choices a selection dialog shows for the property, and the one to preselect.</summary>
        ItemsData GetItemsByProperty(ICommandContext context, IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName, string tableKey = null);
        SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext);
    }

    public interface ITestConnectionService
    {
        bool Test(IConnectionProperties properties, out string message, out string detailMessage, EngineCallContext engineCallContext);
    }

    /// <summary>Tests by opening the source connection.</summary>
    public class DefaultTestConnectionService : ITestConnectionService
    {
        private readonly Factories.ISourceConnectionFactory sourceConnectionFactory;

        public DefaultTestConnectionService(Factories.ISourceConnectionFactory sourceConnectionFactory)
        {
            this.sourceConnectionFactory = sourceConnectionFactory;
        }

        public virtual bool Test(IConnectionProperties properties, out string message, out string detailMessage, EngineCallContext engineCallContext)
        {
            return Test(properties, out message, out detailMessage, engineCallContext, null);
        }

        /// <summary>The connection name and id are handed to the source connection's test.</summary>
        public virtual bool Test(IConnectionProperties properties, out string message, out string detailMessage, EngineCallContext engineCallContext, string connectionName = null, string connectionId = null)
        {
            var connection = sourceConnectionFactory.Create(properties);
            var result = connection.TestConnect(engineCallContext, out message, out detailMessage, connectionName, connectionId);
            if (result) message = LocalizableResourcesUI.ConnectionTestSuccessMessage;
            return result;
        }
    }

    public interface IQueryParserService
    {
        /// <summary>tableMetadataParameters: the database and owner the query runs in, when known.</summary>
        SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query, EngineCallContext engineCallContext, GetTableMetadataParameters tableMetadataParameters);
    }

    public interface IQueryBuilderService
    {
        /// <summary>A SELECT of the given fields (all when none) from the table, names quoted as the source needs.</summary>
        string BuildSelectStatement(TableInfo tableInfo, IEnumerable<string> fieldNames, SourceInfoMetadata sourceInfoMetadata);
    }

    public class DefaultQueryBuilderService : IQueryBuilderService
    {
        public string BuildSelectStatement(TableInfo tableInfo, IEnumerable<string> fieldNames, SourceInfoMetadata sourceInfoMetadata)
        {
            var names = (fieldNames ?? Enumerable.Empty<string>()).ToList();
            if (names.Count == 0) names = (tableInfo.Fields ?? new FieldInfo[0]).Select(f => f.Name).ToList();
            Func<string, string> quote = n => sourceInfoMetadata == null ? n : sourceInfoMetadata.QuoteName(n);
            var from = string.Join(".", (tableInfo.TableQualifiers ?? new string[0]).Where(q => !string.IsNullOrEmpty(q)).Concat(new[] { tableInfo.TableName }).Select(quote));
            return "SELECT " + (names.Count == 0 ? "*" : string.Join(", ", names.Select(quote))) + " FROM " + from;
        }
    }

    /// <summary>Values kept between the requests of one connector process.</summary>
    public interface ISessionData
    {
        object Get(string key);
        void Set(string key, object value);
    }

    public class SessionsDataService : ISessionData
    {
        private readonly ConcurrentDictionary<string, object> values = new ConcurrentDictionary<string, object>();

        public object Get(string key)
        {
            return values.TryGetValue(key, out var value) ? value : null;
        }

        public void Set(string key, object value)
        {
            values[key] = value;
        }
    }
}
