using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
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

        /// <summary>The source configurations a user chooses from: display name and id.</summary>
        IEnumerable<NameValuePair> GetConfigurations();

        /// <summary>The source configuration with the id, or null.</summary>
        SourceConfiguration GetSourceConfiguration(string id);

        /// <summary>The name of the property whose value names the source configuration, or null when there is none.</summary>
        string GetSourceConfigurationSetId();

        /// <summary>Copies of the connection properties and then those of the source configuration with the key.</summary>
        List<Property> GetConnectorProperties(string key);

        List<Property> GetExecutionOptionsProperties();

        List<Property> GetSourceConfigurationSelectionProperties();

        /// <summary>Copies of the source configuration's select properties, or of the connector's when it has no configuration with the id.</summary>
        List<Property> GetRequiredSelectProperties(string id, out SelectPrerequisiteType selectPrerequisiteType);

        /// <summary>How the source type maps, from the source configuration, else from the connector; null when neither maps it.</summary>
        TypeMappingInfo GetTypeMapping(string id, string sourceType);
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

        public IEnumerable<NameValuePair> GetConfigurations()
        {
            return connectorMetadata.SourceConfigurationsDictionary.Values.Where(c => !c.Hidden).Select(c => new NameValuePair(c.DisplayName, c.Id));
        }

        public SourceConfiguration GetSourceConfiguration(string id)
        {
            return id != null && connectorMetadata.SourceConfigurationsDictionary.TryGetValue(id, out var configuration) ? configuration : null;
        }

        public string GetSourceConfigurationSetId()
        {
            return connectorMetadata.SourceConfigurationSelectionProperties.FirstOrDefault()?.Name;
        }

        public List<Property> GetConnectorProperties(string key)
        {
            var configuration = GetSourceConfiguration(key);
            return GetConnectionProperties().Concat(configuration == null ? new List<Property>() : Copy(configuration.Properties)).ToList();
        }

        public List<Property> GetExecutionOptionsProperties()
        {
            return Copy(connectorMetadata.ExecutionOptionsProperties);
        }

        public List<Property> GetSourceConfigurationSelectionProperties()
        {
            return Copy(connectorMetadata.SourceConfigurationSelectionProperties);
        }

        public List<Property> GetRequiredSelectProperties(string id, out SelectPrerequisiteType selectPrerequisiteType)
        {
            var configuration = GetSourceConfiguration(id);
            selectPrerequisiteType = configuration?.SelectPrerequisiteType ?? connectorMetadata.SelectPrerequisiteType;
            return Copy(configuration?.RequiredSelectProperties ?? connectorMetadata.RequiredSelectProperties);
        }

        public TypeMappingInfo GetTypeMapping(string id, string sourceType)
        {
            Func<IEnumerable<TypeMappingInfo>, TypeMappingInfo> find = mappings => (mappings ?? Enumerable.Empty<TypeMappingInfo>())
                .FirstOrDefault(m => string.Equals(m.SourceType?.SourceSystemType, sourceType, StringComparison.OrdinalIgnoreCase));
            return find(GetSourceConfiguration(id)?.TypeMappings) ?? find(connectorMetadata.TypeMappings);
        }

        private static List<Property> Copy(IEnumerable<Property> properties)
        {
            return (properties ?? Enumerable.Empty<Property>()).Select(p => p.Clone()).ToList();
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

    /// <summary>The data types a source knows, each with how it maps to a QVX field.</summary>
    public interface ISourceDataTypeMetadataService
    {
        IEnumerable<Contracts.MetadataInfo> GetTypeMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext);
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
        /// <summary>
        /// A SELECT of the given fields (all when none) from the table, names quoted as the source needs;
        /// the table's select properties, when given, follow it (AddTableProperties).
        /// </summary>
        string BuildSelectStatement(TableInfo tableInfo, IEnumerable<string> fieldNames, SourceInfoMetadata sourceInfoMetadata, IEnumerable<Property> tableProperties = null);

        /// <summary>The query a load of the whole table runs, in the database and owner the parameters name.</summary>
        string BuildQueryDescriptorScript(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, GetFieldMetadataParameters parameters);

        /// <summary>The script with what the select properties ask for that the connection does not already give.</summary>
        string OverridePropertiesForScript(string query, IConnectionProperties connectionProperties, IList<Property> selectParameters);

        /// <summary>Whether the select dialog offers the "include LOAD statement" option.</summary>
        bool ShowIncludeLoadStatement(IConnectionProperties connectionProperties);

        /// <summary>The option's initial state.</summary>
        bool IncludeLoadStatementDefault(IConnectionProperties connectionProperties);

        /// <summary>Whether the connector writes the LOAD statement itself rather than the dialog.</summary>
        bool GeneratesCustomLoadStatement(IConnectionProperties connectionProperties);

        /// <summary>Whether the script names the table by its name as an alias of its native name.</summary>
        bool UseTableNameAlias(IConnectionProperties connectionProperties);

        string BuildWithGeneratedLoad(IConnectionProperties connectionProperties, SourceInfoMetadata sourceInfoMetadata,
                                      IEnumerable<GenerateScriptSelectionInfo> generateScriptSelectionInfoList,
                                      string queryString, IList<QueryBuilderInfo> queryBuilderInfoList,
                                      bool forQDL);
    }

    /// <summary>Plain SQL SELECTs; the dialog offers a LOAD statement, included by default, that it writes itself.</summary>
    public class DefaultQueryBuilderService : IQueryBuilderService
    {
        public virtual string BuildSelectStatement(TableInfo tableInfo, IEnumerable<string> fieldNames, SourceInfoMetadata sourceInfoMetadata, IEnumerable<Property> tableProperties = null)
        {
            var names = (fieldNames ?? Enumerable.Empty<string>()).ToList();
            if (names.Count == 0) names = (tableInfo.Fields ?? new FieldInfo[0]).Select(f => f.Name).ToList();
            Func<string, string> quote = n => sourceInfoMetadata == null ? n : sourceInfoMetadata.QuoteName(n);
            var from = string.Join(".", (tableInfo.TableQualifiers ?? new string[0]).Where(q => !string.IsNullOrEmpty(q)).Concat(new[] { tableInfo.TableName }).Select(quote));
            var builder = new StringBuilder("SELECT " + (names.Count == 0 ? "*" : string.Join(", ", names.Select(quote))) + " FROM " + from);
            var properties = (tableProperties ?? Enumerable.Empty<Property>()).ToList();
            if (properties.Count > 0) AddTableProperties(builder, properties);
            return builder.ToString();
        }

        /// <summary>All the table's fields; the parameters' database and owner qualify a table that names none.</summary>
        public virtual string BuildQueryDescriptorScript(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, GetFieldMetadataParameters parameters)
        {
            var table = tableInfo;
            if ((tableInfo.TableQualifiers == null || tableInfo.TableQualifiers.Length == 0) && parameters != null)
            {
                table = new TableInfo(tableInfo.TableName, tableInfo.NativeName, tableInfo.Fields, new[] { parameters.ContainerName, parameters.OwnerName });
            }
            return BuildSelectStatement(table, null, sourceInfoMetadata);
        }

        public virtual string OverridePropertiesForScript(string query, IConnectionProperties connectionProperties, IList<Property> selectParameters)
        {
            return query;
        }

        /// <summary>
        /// The script of the fields the user picked: "[table]:" when labelled, a preceding LOAD naming each
        /// field "as" its alias when any alias is given, then "SQL " and the SELECT.
        /// </summary>
        public virtual string Build(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, SelectedFieldsInfo selectedFieldsInfo, IEnumerable<string> objectQualifiers = null, bool forQDL = false, bool includeTableLabel = true, IConnectionProperties connectionProperties = null, string connectionName = null)
        {
            var query = "SQL " + BuildForPreview(sourceInfoMetadata, tableInfo, selectedFieldsInfo, objectQualifiers) + ";";
            var fields = selectedFieldsInfo?.SelectedFieldFullNames ?? new List<SelectedField>();
            if (fields.Any(f => !string.IsNullOrEmpty(f.UserAlias)))
            {
                query = "LOAD " + string.Join("," + Environment.NewLine + "\t", fields.Select(f => f.FieldName + " as " + (string.IsNullOrEmpty(f.UserAlias) ? f.FieldName : f.UserAlias)))
                    + ";" + Environment.NewLine + query;
            }
            return includeTableLabel ? "[" + tableInfo.TableName + "]:" + Environment.NewLine + query : query;
        }

        /// <summary>
        /// The SELECT of the picked fields (all when none) from the table in the given qualifiers (the table's own
        /// when none are given). A row limit needs the source's own syntax, so this base reads all rows.
        /// </summary>
        public virtual string BuildForPreview(SourceInfoMetadata sourceInfoMetadata, TableInfo tableInfo, SelectedFieldsInfo selectedFieldsInfo, IEnumerable<string> objectQualifiers = null, int rowsToLoad = -1)
        {
            var table = objectQualifiers == null ? tableInfo : new TableInfo(tableInfo.TableName, tableInfo.NativeName, tableInfo.Fields, objectQualifiers.ToArray());
            return BuildSelectStatement(table, selectedFieldsInfo?.SelectedFieldFullNames.Select(f => f.FieldName), sourceInfoMetadata);
        }

        /// <summary>
        /// The query under a LOAD the connector writes (GeneratesCustomLoadStatement): each field the selections
        /// picked "as" its alias, else each query builder field "as" its alias, else *; then "SQL " and the query.
        /// forQDL changes nothing here.
        /// </summary>
        public virtual string BuildWithGeneratedLoad(IConnectionProperties connectionProperties, SourceInfoMetadata sourceInfoMetadata,
                                                     IEnumerable<GenerateScriptSelectionInfo> generateScriptSelectionInfoList,
                                                     string queryString, IList<QueryBuilderInfo> queryBuilderInfoList,
                                                     bool forQDL)
        {
            var fields = (generateScriptSelectionInfoList ?? Enumerable.Empty<GenerateScriptSelectionInfo>())
                .SelectMany(s => s.SelectedFieldsInfo?.SelectedFieldFullNames ?? new List<SelectedField>())
                .Select(f => f.FieldName + " as " + (string.IsNullOrEmpty(f.UserAlias) ? f.FieldName : f.UserAlias)).ToList();
            if (fields.Count == 0 && queryBuilderInfoList != null)
            {
                fields = queryBuilderInfoList.SelectMany(t => t.Fields ?? new List<QueryBuilderFieldInfo>())
                    .Select(f => f.DisplayName + " as " + (string.IsNullOrWhiteSpace(f.AliasName) ? f.DisplayName : f.AliasName)).ToList();
            }
            var query = (queryString ?? string.Empty).Trim().TrimEnd(';').Trim();
            if (!query.StartsWith("SQL ", StringComparison.OrdinalIgnoreCase)) query = "SQL " + query;
            return "LOAD " + (fields.Count == 0 ? "*" : string.Join("," + Environment.NewLine + "\t", fields)) + ";" + Environment.NewLine + query + ";";
        }

        public virtual bool ShowIncludeLoadStatement(IConnectionProperties connectionProperties)
        {
            return true;
        }

        public virtual bool IncludeLoadStatementDefault(IConnectionProperties connectionProperties)
        {
            return true;
        }

        public virtual bool GeneratesCustomLoadStatement(IConnectionProperties connectionProperties)
        {
            return false;
        }

        public virtual bool UseTableNameAlias(IConnectionProperties connectionProperties)
        {
            return false;
        }

        /// <summary>" WITH PROPERTIES (name='value', ...)"; a quote in a value is doubled.</summary>
        protected virtual void AddTableProperties(StringBuilder sb, IEnumerable<Property> propertiesList)
        {
            sb.Append(" WITH PROPERTIES (");
            sb.Append(string.Join(", ", propertiesList.Select(p => p.Name + "='" + (p.Value ?? string.Empty).Replace("'", "''") + "'")));
            sb.Append(")");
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

    public static class PathService
    {
        /// <summary>The folder the connectors keep their data in, under the user's application data.</summary>
        public static string AppDataPath
        {
            get { return System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), LocalizableResourcesUI.Garvovex, "Connectors"); }
        }
    }
}
