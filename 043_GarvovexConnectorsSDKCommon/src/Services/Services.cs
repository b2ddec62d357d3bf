using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Properties;
using Garvovex.Connectors.SDK.Common.Source;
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

    /// <summary>The source's catalog: databases, owners, tables and fields.</summary>
    public interface ISourceMetadataService
    {
        IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties);
        IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters);
        IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters);
        IEnumerable<HierarchicalTableInfo> GetTableHierarchy(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, out bool completeHierarchyLoad);
        IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters);
        IEnumerable<NameValuePair> GetItemsByProperty(IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName);
        SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties);
    }

    public interface ITestConnectionService
    {
        bool Test(IConnectionProperties properties, out string message, out string detailMessage);
    }

    /// <summary>Tests by opening the source connection.</summary>
    public class DefaultTestConnectionService : ITestConnectionService
    {
        private readonly Factories.ISourceConnectionFactory sourceConnectionFactory;

        public DefaultTestConnectionService(Factories.ISourceConnectionFactory sourceConnectionFactory)
        {
            this.sourceConnectionFactory = sourceConnectionFactory;
        }

        public bool Test(IConnectionProperties properties, out string message, out string detailMessage)
        {
            var connection = sourceConnectionFactory.Create(properties);
            var result = connection.TestConnect(out message, out detailMessage);
            if (result) message = LocalizableResourcesUI.ConnectionTestSuccessMessage;
            return result;
        }
    }

    public interface IQueryParserService
    {
        SourceQueryDescriptor Parse(ISourceConnection sourceConnection, string query);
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
