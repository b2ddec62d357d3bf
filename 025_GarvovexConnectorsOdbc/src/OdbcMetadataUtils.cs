/*
 * Gathers catalog metadata from ODBC sources: databases, owners (schemas), tables and views,
 * columns with primary keys, reserved words and roles. The owner, table, field and role methods
 * branch on the driver. Snowflake, and MySQL for columns, get hand-built SHOW or SELECT statements
 * with names quoted by QuoteName, while other drivers go through the OdbcWrapper or
 * OdbcConnection.GetSchema. Driver-specific result tables are reduced to common shapes, either
 * name triples or name/type pairs, before shared code builds TableInfo or FieldInfo objects.
 * Methods that catch OdbcException rethrow it as DataSourceException with a localized message;
 * other exceptions pass through unchanged.
 */
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Source;
using OdbcWrapper;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Linq;

namespace Garvovex.Connectors.Odbc
{
    public class OdbcMetadataUtils
    {
        public static IEnumerable<string> GetDatabases(
          string connectionString,
          string connectionType,
          string driverName)
        {
            // Delegates entirely to the single shared OdbcWrapper instance; no exception
            // translation happens here.
            return OdbcWrapper.OdbcWrapper.Create(OdbcWrapperCreateMode.SingleInstance).GetDatabaseNames(connectionString, connectionType, driverName);
        }

        public static IEnumerable<string> GetOwners(
            string connectionString,
            string connectionType,
            SourceInfoMetadata sourceInfoMetadata,
            string databaseName,
            string driverName)
        {
            IList<string> stringList;
            try

            {
                // Driver matching is a case-insensitive substring test, so any driver name
                // containing "snowflake" takes this branch.
                if (driverName.ToLower().Contains("snowflake"))
                {
                    var delimiterStart = sourceInfoMetadata.DelimiterStart;
                    var delimiterEnd = sourceInfoMetadata.DelimiterEnd;
                    DataTable dataTable;
                    // The database name is quoted with the source's own delimiters, and schema
                    // names are then read from the "name" column of the SHOW result.
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter("SHOW TERSE SCHEMAS IN DATABASE " + QuoteName(databaseName, delimiterStart, delimiterEnd), connectionString))
                    {
                        dataTable = new DataTable();
                        odbcDataAdapter.Fill(dataTable);
                    }

                    stringList = new List<string>();
                    foreach (DataRow row in (InternalDataCollectionBase)dataTable.Rows)
                        stringList.Add(row["name"].ToString());
                }
                else
                {
                    // Other drivers get owner names from the shared wrapper, which receives the
                    // connection type and driver name along with the connection string.
                    IOdbcWrapper odbcWrapper = OdbcWrapper.OdbcWrapper.Create(OdbcWrapperCreateMode.SingleInstance);
                    ODBCLogger.Debug("Begin call..GetDatabases");
                    stringList = odbcWrapper.GetDatabaseOwners(connectionString, connectionType, driverName);
                    ODBCLogger.Debug(string.Format("End call..GetDatabases. Total number of databases: {0}", stringList.Count));
                }
            }

            catch (OdbcException ex)
            {
                throw new DataSourceException(string.Format(LocalizableResources.
                  OdbcMetadataService_GetOwnerNames_Unable_to_get_owners_from_the_database____0_, ex.Message), ex);
            }
            return (IEnumerable<string>)stringList;
        }

        public static IEnumerable<TableInfo> GetTablesAndViews(ISourceConnection sourceConnection, string databaseName, string ownerName, string connectionStringDabaseName)
        {
            try
            {
                OdbcConnection nativeConnection = (OdbcConnection)sourceConnection.NativeConnection;
                List<TableInfo> tableInfoList = new List<TableInfo>();
                List<string[]> tablesAndViews = new List<string[]>();
                if (nativeConnection.Driver.ToLower().Contains("snowflake"))
                {
                    string[] schemaQualifier = {
  databaseName,
  ownerName
};
                    // Here Snowflake names are always quoted with a double quote rather than the
                    // source metadata delimiters, so database SALES and owner PUBLIC give the
                    // target "SALES"."PUBLIC".
                    var delimiter = "\"";
                    DataTable tables;
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter("SHOW TERSE TABLES IN SCHEMA  " + string.Join(".", ((IEnumerable<string>)schemaQualifier).Select<string, string>((Func<string, string>)(oq => QuoteName(oq, delimiter, delimiter)))), nativeConnection))
                    {
                        tables = new DataTable();
                        odbcDataAdapter.Fill(tables);
                    }

                    //Get Views
                    DataTable views;
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter("SHOW TERSE VIEWS IN SCHEMA  " + string.Join(".", ((IEnumerable<string>)schemaQualifier).Select<string, string>((Func<string, string>)(oq => QuoteName(oq, delimiter, delimiter)))), nativeConnection))
                    {
                        views = new DataTable();
                        odbcDataAdapter.Fill(views);
                    }

                    // Tables and views are merged into one list of [database, schema, name]
                    // triples, so the filter below treats both alike.
                    foreach (DataRow row in (InternalDataCollectionBase)tables.Rows)
                        tablesAndViews.Add(new string[3]
                        {
        row["database_name"].ToString(),
        row["schema_name"].ToString(),
        row["name"].ToString()
                        });

                    foreach (DataRow row in (InternalDataCollectionBase)views.Rows)
                        tablesAndViews.Add(new string[3]
                        {
        row["database_name"].ToString(),
        row["schema_name"].ToString(),
        row["name"].ToString()
                        });
                }
                else
                {
                    ODBCLogger.Debug("Begin call..GetSchema tables and views");
                    // NullIfEmpty turns an empty database or owner into a null restriction, which
                    // GetSchema treats as unrestricted instead of matching an empty name.
                    DataTable tablesSchema = nativeConnection.GetSchema("Tables", new string[2]
                    {
                        OdbcMetadataUtils.NullIfEmpty(databaseName),
                        OdbcMetadataUtils.NullIfEmpty(ownerName)
                    });
                    DataTable viewsSchema = nativeConnection.GetSchema("Views", new string[2]
                    {
                        OdbcMetadataUtils.NullIfEmpty(databaseName),
                        OdbcMetadataUtils.NullIfEmpty(ownerName)
                    });

                    ODBCLogger.Debug("End call..GetSchema table and views");
                    // Rows are read by position, taking the first three schema columns as catalog,
                    // schema and table name.
                    foreach (DataRow row in (InternalDataCollectionBase)tablesSchema.Rows)
                        tablesAndViews.Add(new string[3]
                        {
        row[0].ToString(),
        row[1].ToString(),
        row[2].ToString()
                        });
                    foreach (DataRow row in (InternalDataCollectionBase)viewsSchema.Rows)
                        tablesAndViews.Add(new string[3]
                        {
        row[0].ToString(),
        row[1].ToString(),
        row[2].ToString()
                        });
                    ODBCLogger.Debug(string.Format("Total number of Tables and Views : {0}", (object)tablesAndViews.Count));
                }
                // An explicit database name takes priority over the one from the connection string
                // in the filter below.
                if (!string.IsNullOrEmpty(databaseName))
                    connectionStringDabaseName = databaseName;
                IEnumerable<string> tableQualifiers = GetTableQualifiers(databaseName, ownerName);
                foreach (string[] tableOrView in tablesAndViews)
                {
                    // The && operators bind tighter than ||, so each test reads as (name given and
                    // matches) or the remaining clauses. For Impala, Hive and Spark, the database
                    // name is compared with the schema column, and any row with a non-empty
                    // catalog is kept.
                    if (nativeConnection.Driver.ToLower().Contains("impala") ||
                        nativeConnection.Driver.ToLower().Contains("hive") ||
                        nativeConnection.Driver.ToLower().Contains("spark"))
                    {
                        if (!string.IsNullOrEmpty(connectionStringDabaseName) &&
                            tableOrView[1].ToLower() == connectionStringDabaseName.ToLower() ||
                            !string.IsNullOrEmpty(tableOrView[0]))
                            tableInfoList.Add(new TableInfo(tableOrView[2], tableQualifiers));
                    }
                    else if (!string.IsNullOrEmpty(connectionStringDabaseName) &&
                     tableOrView[0].ToLower() == connectionStringDabaseName.ToLower() ||
                     string.IsNullOrEmpty(tableOrView[0]) ||
                     string.IsNullOrEmpty(connectionStringDabaseName) &&
                     tableOrView[1].ToLower() == ownerName.ToLower())
                    {
                        // For other drivers, a row is kept when its catalog equals the database
                        // name case-insensitively, when it has no catalog, or, when there is no
                        // database name, when its schema equals ownerName. For example, database
                        // "sales" keeps ("SALES","dbo","orders") but drops ("hr","dbo","staff").
                        tableInfoList.Add(new TableInfo(tableOrView[2], tableQualifiers));
                    }
                }
                return tableInfoList;
            }
            catch (OdbcException ex)
            {
                throw new DataSourceException(string.Format(LocalizableResources.OdbcMetadataUtils_GetTables_Unable_to_get_tables_list_from_the_database____0_, ex.Message), ex);
            }
        }
        /// <summary>
        /// Returns the columns of one table as FieldInfo objects. Columns whose type is in the
        /// source's unsupported list are left out, and primary keys are marked when key detection
        /// stays on.
        /// </summary>
        public static IEnumerable<FieldInfo> GetFields(
            ISourceConnection sourceConnection,
          string driverKey,
          SourceInfoMetadata sourceInfoMetadata,
          string databaseName,
          string ownerName,
          string tableName)
        {
            try
            {
                OdbcConnection nativeConnection = sourceConnection.NativeConnection as OdbcConnection;
                IEnumerable<string> columnTypes = OdbcConnectorMetadataHelper.GetUnsupportedColumnTypes(sourceInfoMetadata.CustomData);
                List<FieldInfo> fieldInfoList = new List<FieldInfo>();
                // Key detection starts off only for gbq and athena. This comparison is exact and
                // case-sensitive, unlike the lowercased driver checks below.
                bool detectPrimaryKeys = driverKey != "gbq" && driverKey != "athena";
                var columns = new List<Tuple<string, string>>();
                if (driverKey.ToLower() == "snowflake")
                {
                    // Snowflake gets a three-part database.owner.table name, each part wrapped in
                    // the source delimiters. Names and types come from the column_name and
                    // data_type columns.
                    var columnsTable = ExecuteGetFieldsQuery("SHOW COLUMNS IN TABLE  " + string.Join(
                                                             ".",
                                                             ((IEnumerable<string>)(new string[]
                                                             {
                                                            databaseName,
                                                            ownerName,
                                                            tableName
                                                             })).Select<string, string>(
                                                                (Func<string, string>)(oq =>
                                                                QuoteName(oq, sourceInfoMetadata.DelimiterStart, sourceInfoMetadata.DelimiterEnd)))),

                                                         nativeConnection);
                    columns.AddRange(columnsTable.Rows.Cast<DataRow>().Select(row => Tuple.Create(row["column_name"].ToString(), row["data_type"].ToString())));
                }

                else if (driverKey.ToLower() == "mysql")
                {
                    // MySQL takes at most database.table. An empty database is dropped rather than
                    // quoted, so only the table name is sent. Columns come from the Field and Type
                    // columns.
                    var columnsTable = ExecuteGetFieldsQuery("SHOW COLUMNS FROM " + string.Join(".", ((IEnumerable<string>)(new string[2]
                    {
      databaseName,
      tableName
                    })).Where<string>((Func<string, bool>)(s => !string.IsNullOrEmpty(s))).Select<string, string>((Func<string, string>)(oq => QuoteName(oq, sourceInfoMetadata.DelimiterStart, sourceInfoMetadata.DelimiterEnd)))), nativeConnection);
                    columns.AddRange(columnsTable.Rows.Cast<DataRow>().Select(row => Tuple.Create((string)row["Field"], (string)(row["Type"]))));
                }
                else
                {
                    ODBCLogger.Debug("Begin call..GetSchema columns");
                    // Other drivers use the Columns schema collection, restricted by catalog,
                    // owner and table, and read COLUMN_NAME and TYPE_NAME.
                    DataTable schema = nativeConnection.GetSchema("Columns", new string[3]
                    {
                        NullIfEmpty(databaseName),
                        NullIfEmpty(ownerName),
                        tableName
                    });
                    ODBCLogger.Debug(string.Format("End call..GetSchema columns : {0}", (object)schema.Rows.Count));

                    columns.AddRange(schema.Rows.Cast<DataRow>().Select(row => Tuple.Create((string)row["COLUMN_NAME"], (string)row["TYPE_NAME"])));
                }
                foreach (Tuple<string, string> tuple in columns)
                {
                    // Matching against the unsupported list is exact and case-sensitive. A skipped
                    // column also turns off key detection, except a column of type "xml" on mssql,
                    // which is left out but keeps detection on.
                    if (columnTypes.Contains(tuple.Item2))
                    {
                        if (!(driverKey == "mssql") || !((IEnumerable<string>)new string[1]
                        {
              "xml"
                        }).Contains(tuple.Item2))
                            detectPrimaryKeys = false;
                    }
                    else
                    {
                        FieldInfo fieldInfo = new FieldInfo(tuple.Item1, (string)null, tuple.Item2, (string)null);
                        fieldInfoList.Add(fieldInfo);
                    }
                }
                if (detectPrimaryKeys)
                {
                    DataTable dataTable;
                    // FillSchema with SchemaType.Source reads only the result-set schema,
                    // including the key columns the driver reports, without fetching rows. Empty
                    // name parts are dropped before quoting.
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter("SELECT * FROM " + string.Join(".", ((IEnumerable<string>)(new string[3]
                    {
      databaseName,
      ownerName,
      tableName
                    })).Where<string>((Func<string, bool>)(s => !string.IsNullOrEmpty(s))).Select<string, string>((Func<string, string>)(oq => QuoteName(oq, sourceInfoMetadata.DelimiterStart, sourceInfoMetadata.DelimiterEnd)))), nativeConnection))
                    {
                        dataTable = new DataTable();
                        odbcDataAdapter.FillSchema(dataTable, SchemaType.Source);
                    }
                    // Each key column is matched to a field by exact, case-sensitive name. First
                    // throws InvalidOperationException when no field matches, and that exception
                    // is not turned into DataSourceException.
                    foreach (DataColumn column in dataTable.PrimaryKey)
                        fieldInfoList.First<FieldInfo>((Func<FieldInfo, bool>)(f => f.Name == column.ColumnName)).IsPrimaryKey = true;
                }
                return (IEnumerable<FieldInfo>)fieldInfoList;
            }
            catch (OdbcException ex)
            {
                throw new DataSourceException(string.Format(LocalizableResources.OdbcMetadataUtils_GetFields_Unable_to_retrieve_a_fields_list_from_the_table__0____1_, (object)tableName, ex.Message), ex);
            }
        }

        public static IDictionary<string, string> GetDataTypes(string connectionString)
        {
            throw new NotSupportedException();
        }

        private static string GetTypeName(OdbcType odbcType)
        {
            string typeName;
            switch (odbcType)
            {
                case OdbcType.Text:
                    typeName = "xml";
                    break;
                case OdbcType.Binary:
                    typeName = "sql_variant";
                    break;
                case OdbcType.Double:
                    typeName = "float";
                    break;
                case OdbcType.DateTime:
                    typeName = "datetime2";
                    break;
                default:
                    typeName = odbcType.ToString().ToLower();
                    break;
            }
            return typeName;
        }

        /// <summary>
        /// Takes the first column of every row of the driver's ReservedWords schema collection, in
        /// row order.
        /// </summary>
        public static IEnumerable<string> GetReservedWords(OdbcConnection odbcConnection)
        {
            try
            {
                List<string> stringList = new List<string>();
                foreach (DataRow dataRow in odbcConnection.GetSchema("ReservedWords").Rows)
                    stringList.Add(dataRow[0].ToString());
                return (IEnumerable<string>)stringList;
            }
            catch (OdbcException ex)
            {
                throw new DataSourceException(string.Format(LocalizableResources.
                  OdbcMetadataUtils_GetReservedWords_Unable_to_retrieve_list_of_reserved_words_from_the_driver, ex.Message), ex);
            }
        }

        /// <summary>
        /// Only Snowflake is handled. Any other driver throws NotSupportedException, which the
        /// OdbcException handler below does not catch.
        /// </summary>
        public static IEnumerable<string> GetRoles(string connectionString, string driverName)
        {
            List<string> roles;
            try

            {
                if (driverName.ToLower().Contains("snowflake"))
                {
                    DataTable dataTable;
                    using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter("SELECT CURRENT_AVAILABLE_ROLES()", connectionString))
                    {
                        dataTable = new DataTable();
                        odbcDataAdapter.Fill(dataTable);
                    }

                    roles = new List<string>();
                    if (dataTable.Rows.Count > 0)
                    {
                        // The single result cell, whose column name is the function-call text,
                        // holds a JSON array of role names. Zero rows yield an empty list.
                        string s = dataTable.Rows[0]["CURRENT_AVAILABLE_ROLES()"].ToString();
                        roles.AddRange(OdbcMetadataUtils.ParseRoles(s));
                    }
                }
                else
                {
                    throw new NotSupportedException();
                }
            }
            catch (OdbcException ex)
            {
                throw new DataSourceException(string.Format(
             LocalizableResources.OdbcMetadataService_GetRoles_Unable_to_get_roles_from_server____0_, ex.Message), ex);
            }
            return roles;
        }

        /// <summary>
        /// Parses a JSON string array, then replaces each remaining backslash-quote pair with a
        /// plain quote, so ["SYSADMIN","PUBLIC"] yields SYSADMIN and PUBLIC. A null or empty input
        /// returns an empty list instead of reaching the parser.
        /// </summary>
        public static IEnumerable<string> ParseRoles(string jsonString)
        {
            if (!string.IsNullOrEmpty(jsonString))
                return (IEnumerable<string>)((IEnumerable<string>)JsonUtils.ParseJson<string[]>(jsonString)).Select<string, string>((Func<string, string>)(role => role.Replace("\\\"", "\"")));
            return (IEnumerable<string>)new List<string>();
        }

        /// <summary>
        /// Runs the query on the caller's connection and returns every row. The adapter is
        /// disposed, but the connection is not.
        /// </summary>
        private static DataTable ExecuteGetFieldsQuery(
          string query,
          OdbcConnection odbcConnection)
        {
            DataTable dataTable;
            using (OdbcDataAdapter odbcDataAdapter = new OdbcDataAdapter(query, odbcConnection))
            {
                dataTable = new DataTable();
                odbcDataAdapter.Fill(dataTable);
            }
            return dataTable;
        }

        /// <summary>
        /// Wraps a name in the delimiters and doubles any end delimiter inside it, so with " as
        /// both delimiters, a"b becomes "a""b". With an empty name or an empty end delimiter
        /// nothing is escaped, so an empty name gives just the two delimiters.
        /// </summary>
        private static string QuoteName(string name, string delimiterStart, string delimiterEnd)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(delimiterEnd))
                return delimiterStart + name + delimiterEnd;
            return delimiterStart + name.Replace(delimiterEnd, delimiterEnd + delimiterEnd) + delimiterEnd;
        }

        private static string NullIfEmpty(string value)
        {
            if (!string.IsNullOrEmpty(value))
                return value;
            return (string)null;
        }

        /// <summary>
        /// Builds the qualifier list shared by every TableInfo: database first, then owner. Each is
        /// omitted when null, empty or whitespace, so (" ", "dbo") gives just dbo.
        /// </summary>
        private static IEnumerable<string> GetTableQualifiers(
          string databaseName,
          string ownerName)
        {
            List<string> stringList = new List<string>();
            bool hasDatabase = !string.IsNullOrWhiteSpace(databaseName);
            bool hasOwner = !string.IsNullOrWhiteSpace(ownerName);
            if (hasDatabase)
                stringList.Add(databaseName);
            if (hasOwner)
                stringList.Add(ownerName);
            return (IEnumerable<string>)stringList;
        }

        /// <summary>
        /// Decodes the Base64 input, then XORs each byte with its index for the first 20 bytes and
        /// with index minus 20 after that, and reads the result as ASCII. For example, bytes 3 and
        /// 23 are both XORed with 3, and byte 45 with 25. Invalid Base64 makes
        /// Convert.FromBase64String throw FormatException.
        /// </summary>
        public static string DeobfuscateGbqKey(string obfuscatedKey)
        {
            byte[] bytes = Convert.FromBase64String(obfuscatedKey);
            // The clone only fixes the output length; every element is overwritten in the loop.
            byte[] numArray = (byte[])bytes.Clone();
            for (int index = 0; index < bytes.Length; ++index)
            {
                int num = index < 20 ? index : index - 20;
                numArray[index] = (byte)((int)bytes[index] ^ num);
            }
            return System.Text.Encoding.ASCII.GetString(numArray);
        }

    }
}
