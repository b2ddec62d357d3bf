using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Linq;

namespace OdbcWrapper
{
    /// <summary>Which wrapper Create hands out: the process's shared one (SingleInstance) or a new one.</summary>
    public enum OdbcWrapperCreateMode
    {
        Default,
        SingleInstance,
        Wrapper
    }

    /// <summary>Catalog lookups and driver settings that the connector's metadata services ask of an ODBC source.</summary>
    public interface IOdbcWrapper
    {
        IList<string> GetDatabaseNames(string connectionString, string connectionType, string driverName);
        IList<string> GetDatabaseOwners(string connectionString, string connectionType, string driverName);
        IList<TableRelationsInfo> GetTableRelations(string connectionString, string catalogName, string ownerName, string tableName, string driverName);
        void AddApplicationToSnowlakeConnection(OdbcConnection connection, string applicationName);
        void UnlockSimbaDriver(string connectionString);
    }

    /// <summary>One foreign key column and the primary key column it references.</summary>
    public class TableRelationsInfo
    {
        public string PkTableName { get; set; }
        public string PkColumnName { get; set; }
        public string FkTableName { get; set; }
        public string FkColumnName { get; set; }
    }

    /// <summary>
    /// Answers over System.Data.Odbc, each lookup on a connection of its own. A source whose driver
    /// lists no catalogs of its own (PostgreSQL shows only the connected database) is asked with its
    /// own query.
    /// </summary>
    public class OdbcWrapper : IOdbcWrapper
    {
        private static readonly OdbcWrapper singleInstance = new OdbcWrapper();

        /// <summary>The database list by connection type, for sources whose catalog function shows only the connected one.</summary>
        private static readonly Dictionary<string, string> databaseQueries = new Dictionary<string, string>
        {
            { "postgres", "SELECT datname FROM pg_catalog.pg_database WHERE datallowconn AND NOT datistemplate ORDER BY datname" },
        };

        private const string RelationsQuery =
            "SELECT pk.table_name, pk.column_name, fk.table_name, fk.column_name FROM information_schema.referential_constraints rc" +
            " JOIN information_schema.key_column_usage fk ON fk.constraint_schema = rc.constraint_schema AND fk.constraint_name = rc.constraint_name" +
            " JOIN information_schema.key_column_usage pk ON pk.constraint_schema = rc.unique_constraint_schema AND pk.constraint_name = rc.unique_constraint_name" +
            " AND pk.ordinal_position = fk.position_in_unique_constraint WHERE (fk.table_name = ? OR pk.table_name = ?)";

        public static IOdbcWrapper Create(OdbcWrapperCreateMode mode)
        {
            return mode == OdbcWrapperCreateMode.SingleInstance ? singleInstance : new OdbcWrapper();
        }

        public IList<string> GetDatabaseNames(string connectionString, string connectionType, string driverName)
        {
            using (var connection = Open(connectionString))
            {
                if (connectionType != null && databaseQueries.TryGetValue(connectionType, out var query))
                {
                    return Query(connection, query).Select(row => row[0]).ToList();
                }
                return Distinct(connection.GetSchema("Tables"), 0);
            }
        }

        /// <summary>The owners (schemas) that hold tables in the connected database.</summary>
        public IList<string> GetDatabaseOwners(string connectionString, string connectionType, string driverName)
        {
            using (var connection = Open(connectionString))
            {
                return Distinct(connection.GetSchema("Tables"), 1);
            }
        }

        /// <summary>The foreign keys into and out of the table, from the source's information schema, in key order.</summary>
        public IList<TableRelationsInfo> GetTableRelations(string connectionString, string catalogName, string ownerName, string tableName, string driverName)
        {
            var sql = RelationsQuery;
            var parameters = new List<string> { tableName, tableName };
            if (!string.IsNullOrEmpty(catalogName))
            {
                sql += " AND fk.table_catalog = ?";
                parameters.Add(catalogName);
            }
            if (!string.IsNullOrEmpty(ownerName))
            {
                sql += " AND (fk.table_schema = ? OR pk.table_schema = ?)";
                parameters.Add(ownerName);
                parameters.Add(ownerName);
            }
            using (var connection = Open(connectionString))
            {
                return Query(connection, sql + " ORDER BY fk.constraint_name, fk.ordinal_position", parameters.ToArray())
                    .Select(row => new TableRelationsInfo { PkTableName = row[0], PkColumnName = row[1], FkTableName = row[2], FkColumnName = row[3] })
                    .ToList();
            }
        }

        /// <summary>Snowflake takes the application name as a connection attribute, which System.Data.Odbc cannot set on an open connection.</summary>
        public void AddApplicationToSnowlakeConnection(OdbcConnection connection, string applicationName)
        {
            throw new NotSupportedException("Naming the application on a Snowflake connection is not available over System.Data.Odbc.");
        }

        /// <summary>Unlocking takes the driver vendor's key, which this build does not hold: the driver stays as its licence leaves it.</summary>
        public void UnlockSimbaDriver(string connectionString)
        {
        }

        private static OdbcConnection Open(string connectionString)
        {
            var connection = new OdbcConnection(connectionString);
            connection.Open();
            return connection;
        }

        private static List<string[]> Query(OdbcConnection connection, string sql, params string[] parameters)
        {
            using (var command = new OdbcCommand(sql, connection))
            {
                foreach (var parameter in parameters) command.Parameters.AddWithValue("?", parameter);
                using (var reader = command.ExecuteReader())
                {
                    var rows = new List<string[]>();
                    while (reader.Read())
                    {
                        rows.Add(Enumerable.Range(0, reader.FieldCount).Select(i => reader.IsDBNull(i) ? null : reader.GetValue(i).ToString()).ToArray());
                    }
                    return rows;
                }
            }
        }

        private static IList<string> Distinct(DataTable table, int column)
        {
            return table.Rows.Cast<DataRow>().Select(row => row[column].ToString()).Where(name => name.Length > 0).Distinct().OrderBy(name => name).ToList();
        }
    }

    /// <summary>The texts the wrapper holds as resources.</summary>
    public enum ResourceMode
    {
        PROGRESS_UNLOCK
    }

    public static class Utils
    {
        private const string OdbcMetaDataResource = "System.Data.Odbc.OdbcMetaData.xml";

        /// <summary>The resource "OdbcWrapper.&lt;mode&gt;" as text; null when this build holds none (it holds no driver unlock).</summary>
        public static string GetResource(ResourceMode mode)
        {
            using (var stream = typeof(Utils).Assembly.GetManifestResourceStream("OdbcWrapper." + mode))
            {
                return stream == null ? null : new StreamReader(stream).ReadToEnd();
            }
        }

        /// <summary>
        /// OdbcConnection.GetSchema reads its collections from System.Data's OdbcMetaData.xml, which
        /// Mono's System.Data lacks; from now on a failed lookup of it is answered with this assembly's copy.
        /// </summary>
        public static void ProvideOdbcMetaData()
        {
            AppDomain.CurrentDomain.ResourceResolve += (sender, args) => args.Name == OdbcMetaDataResource ? typeof(Utils).Assembly : null;
        }
    }
}
