/*
 * Maps a driver key to the path of that driver's ini file under a fixed install directory. Some
 * keys share a file: "databricks" uses the "apache-spark" path, and "azure_sql" and
 * "azure-synapse" use the "mssql" path. The switch matches keys case-sensitively, and an unknown
 * or null key returns an empty string instead of throwing.
 */
namespace Garvovex.Connectors.Odbc.Logging
{
    public static class OdbcIniFilePaths
    {
        private const string baseDir= "/opt/garvovex/";
        /// <summary>
        /// These fields are private, so GetIniFilePath is the only way to read them.
        /// </summary>
        private static string Athena = "/opt/garvovex/athena/lib/garvovex.athenaodbc.ini";
        private static string Redshift = "/opt/garvovex/redshift/lib/garvovex.amazonredshiftodbc.ini";
        private static string MsSql = "/opt/garvovex/mssql/lib/garvovex.sqlserverodbc.ini";
        private static string Gbq = "/opt/garvovex/gbq/lib/garvovex.googlebigqueryodbc.ini";
        private static string Drill = "/opt/garvovex/drill/lib/garvovex.drillodbc.ini";
        private static string Hive = "/opt/garvovex/hive/lib/garvovex.hiveodbc.ini";
        private static string Impala = "/opt/garvovex/impala/lib/garvovex.impalaodbc.ini";
        private static string MySql = "/opt/garvovex/mysql/lib/garvovex.mysqlodbc.ini";
        private static string Oracle = "/opt/garvovex/oracle/lib/garvovex.oracleodbc.ini";
        private static string Postgres = "/opt/garvovex/postgres/lib/garvovex.postgresqlodbc.ini";
        private static string Presto = "/opt/garvovex/presto/lib/garvovex.prestoodbc.ini";
        private static string Teradata = "/opt/garvovex/teradata/lib/garvovex.teradataodbc.ini";
        private static string Mongo = "/opt/garvovex/mongo/lib/garvovex.mongodbodbc.ini";
        private static string Phoenix = "/opt/garvovex/phoenix/lib/garvovex.phoenixodbc.ini";
        private static string Spark = "/opt/garvovex/spark/lib/garvovex.sparkodbc.ini";
        private static string Snowflake = "/opt/garvovex/snowflake/lib/garvovex.snowflakeodbc.ini";

        /// <summary>
        /// For example, "apache-hive" returns the hive ini path, while "Apache-Hive" falls through
        /// to the empty result.
        /// </summary>
        public static string GetIniFilePath(string driver)
        {
            switch (driver)
            {
                case "athena":
                    return OdbcIniFilePaths.Athena;
                case "redshift":
                    return OdbcIniFilePaths.Redshift;
                case "mssql":
                    return OdbcIniFilePaths.MsSql;
                case "gbq":
                    return OdbcIniFilePaths.Gbq;
                case "drill":
                    return OdbcIniFilePaths.Drill;
                case "apache-hive":
                    return OdbcIniFilePaths.Hive;
                case "impala":
                    return OdbcIniFilePaths.Impala;
                case "mysql":
                    return OdbcIniFilePaths.MySql;
                case "oracle":
                    return OdbcIniFilePaths.Oracle;
                case "postgres":
                    return OdbcIniFilePaths.Postgres;
                case "presto":
                    return OdbcIniFilePaths.Presto;
                case "teradata":
                    return OdbcIniFilePaths.Teradata;
                case "mongo":
                    return OdbcIniFilePaths.Mongo;
                case "apache-phoenix":
                    return OdbcIniFilePaths.Phoenix;                    
                case "apache-spark":
                    return OdbcIniFilePaths.Spark;
                case "databricks":
                    return OdbcIniFilePaths.Spark;
                case "azure_sql":
                    return OdbcIniFilePaths.MsSql;
                case "azure-synapse":
                    return OdbcIniFilePaths.MsSql;
                case "snowflake":
                    return OdbcIniFilePaths.Snowflake;
            }

            // An empty string marks a key with no mapping, including null.
            return string.Empty;
        }
    }
}
