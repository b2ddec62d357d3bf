/*
 * Maps a driver identifier string to a fixed ini file name through a single static lookup, with no
 * state held between calls. Several identifiers resolve to the same file name, and an unrecognised
 * identifier yields an empty string rather than an exception.
 */
namespace Garvovex.Connectors.Odbc.Logging
{
    public static class OdbcIniFileNames
    {
        /// <summary>
        /// Each constant holds one file name that callers receive through GetFileName; some
        /// constants are returned for more than one identifier.
        /// </summary>
        private const string Athena = "garvovex.athenaodbc.ini";
        private const string Redshift = "garvovex.amazonredshiftodbc.ini";
        private const string MsSql = "garvovex.sqlserverodbc.ini";
        private const string Gbq = "garvovex.googlebigqueryodbc.ini";
        private const string Drill = "garvovex.drillodbc.ini";
        private const string Hive = "garvovex.hiveodbc.ini";
        private const string Impala = "garvovex.impalaodbc.ini";
        private const string MySql = "garvovex.mysqlodbc.ini";
        private const string Oracle = "garvovex.oracleodbc.ini";
        private const string Postgres = "garvovex.postgresqlodbc.ini";
        private const string Presto = "garvovex.prestoodbc.ini";
        private const string Teradata = "garvovex.teradataodbc.ini";
        private const string Mongo = "garvovex.mongodbodbc.ini";
        private const string Phoenix = "garvovex.phoenixodbc.ini";
        private const string Spark = "garvovex.sparkodbc.ini";
        private const string Snowflake = "garvovex.snowflakeodbc.ini";
        
        /// <summary>
        /// Returns the file name for a driver identifier, or string.Empty when it is not listed, so
        /// callers must check for an empty result before using it as a file name.
        /// </summary>
        public static string GetFileName(string driver)
        {
            // Matching is exact and case-sensitive: "Athena" or " athena" falls to the default. A
            // null driver matches no case and also returns string.Empty.
            switch (driver)
            {
                case "athena":
                    return Athena;
                case "redshift":
                    return Redshift;
                case "mssql":
                    return MsSql;
                case "gbq":
                    return Gbq;
                case "drill":
                    return Drill;
                case "apache-hive":
                    return Hive;
                case "impala":
                    return Impala;
                case "mysql":
                    return MySql;
                case "oracle":
                    return Oracle;
                case "postgres":
                    return Postgres;
                case "presto":
                    return Presto;
                case "teradata":
                    return Teradata;
                case "mongo":
                    return Mongo;
                case "apache-phoenix":
                    return Phoenix;
                case "apache-spark":
                    return Spark;
                // "databricks" shares the Spark file with "apache-spark".
                case "databricks":
                    return Spark;
                // "azure_sql" uses an underscore while "azure-synapse" uses a hyphen; both resolve
                // to the same file as "mssql".
                case "azure_sql":
                    return MsSql;
                case "azure-synapse":
                    return MsSql;
                case "snowflake":
                    return Snowflake;
                // Unknown identifiers return an empty string rather than throwing.
                default:
                    return string.Empty;
            }
        }
    }
}
