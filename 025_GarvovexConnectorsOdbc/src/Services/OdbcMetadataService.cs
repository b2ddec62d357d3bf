/*
 * Serves metadata for ODBC data sources: it lists databases, owners, roles, tables and fields, and
 * builds identifier-quoting metadata. It also works out primary-key and foreign-key relationships
 * for a table and counts a table's rows. Most public methods run inside an
 * OdbcImpersonationContext, and several bracket their work with _fileManager.StartTracking and
 * Release in try/finally. Before fetching owners, tables or fields, the container name from the
 * request is written into ActualDatabaseName on the connection properties. GetItemsByProperty
 * routes UI property lookups to the list methods. GetRowCount quotes names using the delimiters
 * and CombineQualifiers flag of a SourceInfoMetadata, which GetSourceInfoMetadata builds.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using OdbcWrapper;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc.Services
{
    /// <summary>
    /// Implements the metadata, capabilities, row-count and key-info interfaces on one type, so
    /// every interface shares the same injected services and the same file tracking.
    /// </summary>
    public class OdbcMetadataService : ISourceMetadataService, IConnectorCapabilitiesInfo, IRowCountCapability, ITableKeyInfoService
    {
        /// <summary>
        /// Driver service; used only when building the ODBC connection string.
        /// </summary>
        private readonly OdbcDriverService _service;
        /// <summary>
        /// Creates the source connections that table, field and reserved-word lookups open and
        /// close themselves.
        /// </summary>
        private readonly ISourceConnectionFactory _sourceConnectionFactory;
        /// <summary>
        /// Supplies per-set-key custom metadata and the select prerequisite type used to map table
        /// qualifiers.
        /// </summary>
        private readonly IConnectorMetadataService _connectorMetadataService;
        /// <summary>
        /// Creates the data reader that runs the COUNT query in GetRowCount.
        /// </summary>
        private readonly IConnectorSourceDataReaderFactory _connectorSourceDataReaderFactory;
        private readonly EnvironmentManager _environmentManager;
        /// <summary>
        /// Tracked around most lookups with StartTracking/Release pairs in finally blocks, so
        /// Release runs even when a lookup throws.
        /// </summary>
        private readonly IFileManager _fileManager;
        private readonly IOAuthHelper _oauthHelper;

        public OdbcMetadataService(
            OdbcDriverService service,
            ISourceConnectionFactory sourceConnectionFactory,
            IConnectorMetadataService connectorMetadataService,
            EnvironmentManager environmentManager,
            IConnectorSourceDataReaderFactory connectorSourceDataReaderFactory,
            IFileManager fileManager,
            IOAuthHelper oauthService)
        {
            _service = service;
            _sourceConnectionFactory = sourceConnectionFactory;
            _connectorMetadataService = connectorMetadataService;
            _environmentManager = environmentManager;
            _connectorSourceDataReaderFactory = connectorSourceDataReaderFactory;
            _fileManager = fileManager;
            _oauthHelper = oauthService;
        }

        #region Interface implementations

        /// <summary>
        /// Asks the driver for its database list using the connection string, the database type
        /// (the driver value) and the driver name. For the two Azure driver names, the list is then
        /// narrowed to the configured database.
        /// </summary>
        public IEnumerable<string> GetContainerNames(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                try
                {
                    _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);
                    // First throws InvalidOperationException when no property is named "driver";
                    // there is no fallback.
                    var driverName = connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;
                    IEnumerable<string> databaseList =
                        OdbcMetadataUtils.GetDatabases(
                            GetOdbcConnectionString(connectionProperties),
                            GetDatabaseType(connectionProperties),
                            driverName
                        );
                    // in some cases driver has no appropriate support of database, so browsing returns all databases 
                    if (driverName == "azure_sql" || driverName == "azure-synapse")
                    {
                        // The result keeps only names equal to the configured database, so
                        // browsing for these drivers shows at most that one name, plus any
                        // case-variant duplicates.
                        databaseList = PrepareDatabaseListAzureSQL(connectionProperties, databaseList);
                    }

                    return databaseList;
                }
                finally
                {
                    _fileManager.Release();
                }
            }
        }

        /// <summary>
        /// Workaround the issue that Azure SQL Server driver does not support fetching database list
        /// </summary>
        private IEnumerable<string> PrepareDatabaseListAzureSQL(IConnectionProperties connectionProperties, IEnumerable<string> databases)
        {
            // First throws if the connection has no property named "database".
            var database = connectionProperties.PropertiesList.First(p => p.Name == "database").Value;
            // Comparison ignores case, so a configured "Sales" matches a listed "SALES". If
            // nothing matches, the sequence is empty. The filter is deferred and runs when the
            // caller enumerates it.
            return databases.Where(db => string.Equals(db, database, StringComparison.InvariantCultureIgnoreCase));
        }

        public IEnumerable<string> GetOwnerNames(IConnectionProperties connectionProperties, GetOwnerMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                try
                {
                    _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);
                    // Source info is read before ActualDatabaseName is changed, so it comes from
                    // the connection as configured. GetSourceInfoMetadata opens and closes its own
                    // connection for this.
                    var sourceInfo = GetSourceInfoMetadata(connectionProperties, engineCallContext);
                    ((OdbcConnectionProperties)connectionProperties).ActualDatabaseName = parameters.ContainerName;
                    // Built after ActualDatabaseName is set, so the string comes from properties
                    // that already carry the chosen container.
                    var connectionString = GetOdbcConnectionString(connectionProperties);
                    var dbTypeName = GetDatabaseType(connectionProperties);
                    var driverName = connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;
                    // The container name is passed explicitly as well as through the connection
                    // properties.
                    return OdbcMetadataUtils.GetOwners(connectionString, dbTypeName, sourceInfo, parameters.ContainerName, driverName);
                }
                finally
                {
                    _fileManager.Release();
                }
            }
        }

        public IEnumerable<string> GetRoles(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                try
                {
                    _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);
                    var connectionString = GetOdbcConnectionString(connectionProperties);
                    var driverName = connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;
                    // Roles need only the connection string and driver name, with no container or
                    // owner context.
                    return OdbcMetadataUtils.GetRoles(connectionString, driverName);
                }
                finally
                {
                    _fileManager.Release();
                }
            }
        }

        /// <summary>
        /// Unlike its siblings, this method does not start file tracking. It opens a source
        /// connection through the factory rather than building a connection string.
        /// </summary>
        public IEnumerable<TableInfo> GetTables(IConnectionProperties connectionProperties, GetTableMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                ((OdbcConnectionProperties)connectionProperties).ActualDatabaseName = parameters.ContainerName;
                // Stays empty when no property carries the "database" metadata tag, so the lookup
                // then receives an empty database name.
                var databaseName = string.Empty;
                var databaseProperty = connectionProperties.GetConnectionPropertyByMetadataTag("database");
                if (databaseProperty != null)
                {
                    databaseName = databaseProperty.Value;
                }
                using (var sourceConnection = _sourceConnectionFactory.Create(connectionProperties))
                {
                    // Connect must succeed before the try. The finally then closes the connection
                    // even if the table lookup throws, and the using disposes it afterwards.
                    sourceConnection.Connect(engineCallContext);
                    try
                    {
                        return OdbcMetadataUtils.GetTablesAndViews(sourceConnection, parameters.ContainerName, parameters.OwnerName, databaseName);
                    }
                    finally
                    {
                        sourceConnection.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Reads the source metadata first, then opens a separate connection for the field lookup
        /// itself. The connection's SetKey is passed along so the lookup can apply per-set
        /// behaviour.
        /// </summary>
        public IEnumerable<FieldInfo> GetFields(IConnectionProperties connectionProperties, GetFieldMetadataParameters parameters, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                try
                {
                    _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);
                    ((OdbcConnectionProperties)connectionProperties).ActualDatabaseName = parameters.ContainerName;

                    var sourceInfo = GetSourceInfoMetadata(connectionProperties, engineCallContext);

                    using (var sourceConnection = _sourceConnectionFactory.Create(connectionProperties))
                    {
                        sourceConnection.Connect(engineCallContext);
                        try
                        {
                            // The result is returned from inside the try, so Close in the finally
                            // runs after GetFields returns and before the caller sees the fields.
                            return OdbcMetadataUtils.GetFields(
                                sourceConnection,
                                sourceConnection.ConnectionProperties.SetKey,
                                sourceInfo,
                                parameters.ContainerName,
                                parameters.OwnerName,
                                parameters.TableName);
                        }
                        finally
                        {
                            sourceConnection.Close();
                        }
                    }
                }
                finally
                {
                    _fileManager.Release();
                }
            }
        }

        /// <summary>
        /// Dispatches on propertyName. "database", "owner" and "role" load their lists from the
        /// matching lookup methods. Any other name gives an empty list with a null default.
        /// tableKey is not read.
        /// </summary>
        public ItemsData GetItemsByProperty(ICommandContext context, IConnectionProperties connectionProperties, CustomParametersDictionary parameters, string propertyName,
            string tableKey = null)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, context.EngineCallContext))
            {
                IEnumerable<NameValuePair> items;
                string defaultValue = null;
                if (propertyName == "database")
                {
                    // The list comes from the full GetContainerNames path, including the Azure
                    // narrowing.
                    items = GetContainerNames(connectionProperties, context.EngineCallContext).Select(name => new NameValuePair(name));
                    var property = connectionProperties.GetConnectionPropertyByMetadataTag("database");
                    defaultValue = GetDefaultValue(property, parameters);
                }
                else if (propertyName == "owner")
                {
                    // Container and owner context for the owner list are taken from the caller's
                    // custom parameters.
                    var ownerMetadataParameters = GetOwnerMetadataParameters.Create(parameters);
                    items = GetOwnerNames(connectionProperties, ownerMetadataParameters, context.EngineCallContext).Select(name => new NameValuePair(name));
                    var property = connectionProperties.GetConnectionPropertyByMetadataTag("owner");
                    defaultValue = GetDefaultValue(property, parameters);
                }
                else if (propertyName == "role")
                {
                    items = GetRoles(connectionProperties, context.EngineCallContext).Select(name => new NameValuePair(name));
                    var property = connectionProperties.GetConnectionProperty("role");
                    var currentValue = GetDefaultValue(property, parameters);
                    // Keeps the current role only if the server lists it; otherwise it uses the
                    // first listed role, or an empty string if there are none. For example, roles
                    // r1 and r2 with current r3 give r1. The lazy items sequence is enumerated
                    // again for each check.
                    defaultValue = items.Any(item => item.Value == currentValue) ? currentValue : items.FirstOrDefault()?.Value ?? string.Empty;
                }
                else
                {
                    // An empty list lets the caller render an empty choice without a special case.
                    items = new List<NameValuePair>();
                }
                return new ItemsData(items, defaultValue);
            }
        }

        /// <summary>
        /// Prefers a value passed under the property's name in the parameters and falls back to the
        /// property's stored value. It returns null when the property is null. When both are empty,
        /// it returns whatever the parameter lookup gave.
        /// </summary>
        private string GetDefaultValue(Property property, CustomParametersDictionary parameters)
        {
            string defaultValue = null;
            if (property != null)
            {
                defaultValue = parameters.GetStringValue(property.Name, null);
                if (string.IsNullOrEmpty(defaultValue) && !string.IsNullOrEmpty(property.Value))
                {
                    defaultValue = property.Value;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Builds quoting metadata in two stages. First it reads the driver's reserved words over a
        /// short-lived connection. Then it overlays any custom metadata registered for the
        /// connection's set key.
        /// </summary>
        [Localizable(false)]
        public SourceInfoMetadata GetSourceInfoMetadata(IConnectionProperties connectionProperties, EngineCallContext engineCallContext)
        {
            using (new OdbcImpersonationContext(connectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                try
                {
                    _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);

                    List<string> reservedWords;
                    using (var vSourceConnection = _sourceConnectionFactory.Create(connectionProperties))
                    {
                        vSourceConnection.Connect(engineCallContext);
                        try
                        {
                            // The native connection is cast with as, so a non-ODBC native
                            // connection reaches GetReservedWords as null. The result is copied to
                            // a list so custom words can be appended.
                            reservedWords = OdbcMetadataUtils.GetReservedWords(vSourceConnection.NativeConnection as System.Data.Odbc.OdbcConnection).ToList();
                        }
                        finally
                        {
                            vSourceConnection.Close();
                        }
                    }

                    Dictionary<string, string> customMetadata = OdbcConnectorMetadataHelper.GetCustomMetadata(_connectorMetadataService, connectionProperties.SetKey);
                    // Defaults are double-quote delimiters and a pattern for plain identifiers: a
                    // letter or underscore followed by letters, digits or underscores.
                    var start = "\"";
                    var end = "\"";
                    var regex = "^[a-zA-Z_][a-zA-Z0-9_]*$";
                    var combineQualifiers = false;
                    if (customMetadata.ContainsKey("DelimiterStart")) start = customMetadata["DelimiterStart"];
                    if (customMetadata.ContainsKey("DelimiterEnd")) end = customMetadata["DelimiterEnd"];
                    if (customMetadata.ContainsKey("RegexPattern")) regex = customMetadata["RegexPattern"];
                    // Custom words are split on single spaces. Except removes words already
                    // reported by the driver and drops repeats within the custom list, comparing
                    // case-sensitively.
                    if (customMetadata.ContainsKey("ReservedWords")) reservedWords.AddRange(customMetadata["ReservedWords"].Split(' ').Except(reservedWords));
                    // If the value does not parse, TryParse leaves combineQualifiers false.
                    if (customMetadata.ContainsKey("CombineQualifiers")) bool.TryParse(customMetadata["CombineQualifiers"], out combineQualifiers);
                    // For set key "gbq" with SQLDialect "0", legacy delimiters replace the others.
                    // The indexer throws KeyNotFoundException if either legacy key is not
                    // registered, and First throws if no SQLDialect property exists.
                    if (connectionProperties.SetKey == "gbq" && connectionProperties.PropertiesList.First(p => p.Name == "SQLDialect").Value == "0")
                    {
                        start = customMetadata["LegacyDelimiterStart"];
                        end = customMetadata["LegacyDelimiterEnd"];
                    }

                    // SpecialCharacters is fixed here and is not affected by custom metadata.
                    var result =
                        new SourceInfoMetadata
                        {
                            DelimiterStart = start,
                            DelimiterEnd = end,
                            SpecialCharacters = "_@##$ ",
                            RegexPattern = regex
                        };

                    // Keywords include the driver's reserved words first, followed by any new
                    // custom ones, in list order.
                    reservedWords.ForEach(result.Keywords.Add);

                    // set other custom metadata info
                    string[] standardKeys = {"DelimiterStart", "DelimiterEnd", "RegexPattern", "ReservedWords"};
                    // Every key except the four listed, including CombineQualifiers and the legacy
                    // delimiter keys, is copied unchanged into CustomData.
                    foreach (KeyValuePair<string, string> pair in customMetadata.Where(p => !standardKeys.Contains(p.Key)))
                    {
                        result.CustomData.Add(pair.Key, pair.Value);
                    }

                    return result;
                }
                finally
                {
                    _fileManager.Release();
                }
            }
        }

        /// <summary>
        /// Maps the table's qualifiers to a container and owner according to the select
        /// prerequisite type of the set key, then builds key info from the driver's relation data.
        /// No impersonation context is opened here.
        /// </summary>
        public TableKeyInfo GetTableKeyInfo(IConnectionProperties connectionProperties, string tableName, IEnumerable<string> tableQualifiers, TableInfo tableInfo)
        {
            try
            {
                _fileManager.StartTracking(connectionProperties as OdbcConnectionProperties);

                SelectPrerequisiteType selectPrerequisiteType;
                _connectorMetadataService.GetRequiredSelectProperties(connectionProperties.SetKey, out selectPrerequisiteType);
                // A null qualifier list is treated as empty, so both names become null.
                var qualifiers = tableQualifiers?.ToList() ?? new List<string>();
                // The first qualifier is the container only when a database may or must appear.
                // For example, OwnerOrDatabaseRequired with ["x"] gives container "x".
                string containerName =
                    qualifiers.Any() &&
                    (selectPrerequisiteType == SelectPrerequisiteType.OwnerOrDatabaseRequired || selectPrerequisiteType == SelectPrerequisiteType.OwnerAndDatabaseRequired)
                        ? qualifiers[0]
                        : null;
                // OwnerAndDatabaseRequired with ["db","dbo"] gives owner "dbo". OwnerRequired with
                // ["dbo"] gives owner "dbo" and a null container. A single qualifier under
                // OwnerAndDatabaseRequired leaves the owner null.
                string ownerName = selectPrerequisiteType == SelectPrerequisiteType.OwnerAndDatabaseRequired && qualifiers.Count > 1
                    ? qualifiers.ElementAt(1)
                    : selectPrerequisiteType == SelectPrerequisiteType.OwnerRequired && qualifiers.Any()
                        ? qualifiers[0]
                        : null;
                var parameters = new GetFieldMetadataParameters
                {
                    ContainerName = containerName,
                    OwnerName = ownerName,
                    TableName = tableName
                };
                // GetConnectionProperty("driver") supplies the driver name here, whereas other
                // methods search PropertiesList.
                return BuildKeyInfo(GetOdbcConnectionString(connectionProperties), parameters, connectionProperties.GetConnectionProperty("driver").Value);
            }
            finally
            {
                _fileManager.Release();
            }
        }

        /// <summary>
        /// Splits the relation rows into two groups: rows where this table is the referenced
        /// (primary-key) side, and rows where it is the referencing side. Each group becomes
        /// relationship entries.
        /// </summary>
        private static TableKeyInfo BuildKeyInfo(string connectionString, GetFieldMetadataParameters parameters, string driverName)
        {
            // Null parts concatenate as empty strings, so a null container with owner "dbo" gives
            // scope ".dbo".
            var keyInfo = new TableKeyInfo(parameters.TableName) {MetadataScope = parameters.ContainerName + "." + parameters.OwnerName};
            var relationships = OdbcWrapper.OdbcWrapper.Create(OdbcWrapperCreateMode.Wrapper).GetTableRelations(
                connectionString, parameters.ContainerName, 
                parameters.OwnerName, parameters.TableName, driverName);
            // Table names are compared ordinally and ignoring case, so "Orders" matches "ORDERS".
            var tableGroup = relationships.Where(r => string.Compare(r.PkTableName, parameters.TableName, StringComparison.OrdinalIgnoreCase) == 0).ToList();
            // Keeps one row per distinct primary-key column, the first seen, so a key column
            // referenced by several tables is counted once.
            var groups = tableGroup.GroupBy(c => c.PkColumnName, (k, g) => g.First()).ToList();
            // With no matching rows, BuildTableKeyReference returns null and PrimaryKey stays
            // null.
            keyInfo.PrimaryKey = BuildTableKeyReference(groups, true);
            // Each referencing table yields one relationship, from its foreign-key columns to this
            // table's primary key.
            foreach (var group in tableGroup.GroupBy(c => c.FkTableName))
            {
                var relationshipInfo = new TableRelationshipInfo(BuildTableKeyReference(group, false), keyInfo.PrimaryKey);
                keyInfo.TableRelationships.Add(relationshipInfo);
            }
            // Rows where this table holds the foreign key are grouped by referenced table. Each
            // group pairs this table's columns with the referenced table's key columns.
            var foreignKeys = relationships.Where(r => string.Compare(r.FkTableName, parameters.TableName, StringComparison.OrdinalIgnoreCase) == 0)
                .ToList().GroupBy(c => c.PkTableName);
            foreach (var group in foreignKeys)
            {
                var fkReference = BuildTableKeyReference(group, true);
                var relationshipInfo = new TableRelationshipInfo(BuildTableKeyReference(group, false), fkReference);
                keyInfo.TableRelationships.Add(relationshipInfo);
            }
            return keyInfo;
        }

        /// <summary>
        /// Zero rows give null. One row gives a single-column reference. Several rows give a
        /// compound reference named after the first row's table, with columns in row order.
        /// buildForPk picks the primary-key side or the foreign-key side of each row.
        /// </summary>
        private static TableKeyReference BuildTableKeyReference(IEnumerable<TableRelationsInfo> relations, bool buildForPk)
        {
            TableKeyReference keyReference = null;
            if (relations.Count() == 1)
            {
                keyReference = buildForPk
                    ? new SingleKeyTableReference(relations.First().PkTableName, relations.First().PkColumnName)
                    : new SingleKeyTableReference(relations.First().FkTableName, relations.First().FkColumnName);
            }
            else if (relations.Count() > 1)
            {
                keyReference = buildForPk
                    ? new CompoundKeyTableReference(relations.First().PkTableName)
                    : new CompoundKeyTableReference(relations.First().FkTableName);
                (keyReference as CompoundKeyTableReference).KeyFieldNames.AddRange(
                    buildForPk ? relations.Select(c => c.PkColumnName) : relations.Select(c => c.FkColumnName));
            }
            return keyReference;
        }

        #endregion

        /// <summary>
        /// Both capabilities are advertised with the value 1 for any connection; the properties are
        /// not inspected.
        /// </summary>
        public ConnectorCapabilities GetCapabilities(ConnectionProperties connectionProperties)
        {
            var connectorCapabilities = new ConnectorCapabilities();
            connectorCapabilities.Set("RowFilterRawCapability", 1);
            connectorCapabilities.Set("RowCountCapability", 1);
            return connectorCapabilities;
        }

        /// <summary>
        /// Builds a qualified table name from the non-blank parts and runs SELECT COUNT(*),
        /// optionally with the table's raw filter. It returns the parsed count, or -1 when no value
        /// comes back.
        /// </summary>
        public long GetRowCount(ISourceConnection sourceConnection, TableInfo tableInfo, SourceInfoMetadata sourceInfoMetadata, EngineCallContext engineCallContext,
            GetFieldMetadataParameters getFieldMetadataParameters)
        {
            using (new OdbcImpersonationContext(sourceConnection.ConnectionProperties as OdbcConnectionProperties, engineCallContext))
            {
                // Without metadata, names are used unquoted.
                var delimiterStart = sourceInfoMetadata?.DelimiterStart ?? string.Empty;
                var delimiterEnd = sourceInfoMetadata?.DelimiterEnd ?? string.Empty;

                // Like the owner and table parts, the container part is left bare when
                // CombineQualifiers is set, before the outer wrap.
                var tableName = !string.IsNullOrWhiteSpace(getFieldMetadataParameters.ContainerName)
                    ? sourceInfoMetadata?.CombineQualifiers == true
                        ? getFieldMetadataParameters.ContainerName
                        : $"{delimiterStart}{getFieldMetadataParameters.ContainerName}{delimiterEnd}"
                    : string.Empty;

                // Whitespace-only parts are skipped, and a dot is added only when something
                // precedes the part. For example, an owner "dbo" and table "t" with no container
                // give "dbo"."t".
                if (!string.IsNullOrWhiteSpace(getFieldMetadataParameters.OwnerName))
                {
                    if (!string.IsNullOrWhiteSpace(tableName))
                    {
                        tableName += ".";
                    }
                    tableName += sourceInfoMetadata?.CombineQualifiers == true
                        ? getFieldMetadataParameters.OwnerName
                        : $"{delimiterStart}{getFieldMetadataParameters.OwnerName}{delimiterEnd}";
                }

                if (!string.IsNullOrWhiteSpace(getFieldMetadataParameters.TableName))
                {
                    if (!string.IsNullOrWhiteSpace(tableName))
                    {
                        tableName += ".";
                    }
                    tableName += sourceInfoMetadata?.CombineQualifiers == true
                        ? getFieldMetadataParameters.TableName
                        : $"{delimiterStart}{getFieldMetadataParameters.TableName}{delimiterEnd}";
                }

                // With double-quote delimiters and container "db", owner "dbo", table "t", the
                // parts join as db.dbo.t and are wrapped once, giving "db.dbo.t". Without the
                // flag, the result would be "db"."dbo"."t".
                if (sourceInfoMetadata != null && sourceInfoMetadata.CombineQualifiers)
                {
                    tableName = $"{delimiterStart}{tableName}{delimiterEnd}";
                }

                var sql = $"SELECT COUNT(*) FROM {tableName}";
                // The raw filter text is appended verbatim after WHERE.
                if (tableInfo.HasRawFilter)
                {
                    sql += $" WHERE {tableInfo.RawFilter}";
                }

                var sourceQueryDescriptor = new OdbcSourceQueryDescriptor(sql, null);
                // Requests a two-row preview and reads the row at index 1; the row at index 0 is
                // not used.
                var row = _connectorSourceDataReaderFactory.Create(sourceConnection, sourceQueryDescriptor)
                    .PreviewData(2, engineCallContext).Rows.ElementAtOrDefault(1);
                // Stays -1 when the preview has no second row or that row has no values.
                // long.Parse throws FormatException on non-numeric text.
                long rowCount = -1;
                if (row?.Values != null && row.Values.Length != 0)
                {
                    rowCount = long.Parse(row.Values[0]);
                }

                return rowCount;
            }
        }

        #region Private Methods
        
        /// <summary>
        /// The hard cast throws InvalidCastException for properties that are not ODBC properties.
        /// </summary>
        private string GetOdbcConnectionString(IConnectionProperties connectionProperties)
        {
            var odbcConnectionProperties = (OdbcConnectionProperties)connectionProperties;
            return OdbcConnectorUtils.GetOdbcConnectionString(_environmentManager, _service, odbcConnectionProperties, _oauthHelper);
        }
        
        /// <summary>
        /// Returns null for non-ODBC properties instead of throwing. Otherwise the database type is
        /// the driver property's value.
        /// </summary>
        private string GetDatabaseType(IConnectionProperties connectionProperties)
        {
            var odbcConnectionProperties = connectionProperties as OdbcConnectionProperties;
            if (odbcConnectionProperties == null)
            {
                return null;
            }
            return odbcConnectionProperties.Driver.Value;
        }

        #endregion
    }
}
