/*
 * Maps a short driver key, such as "apache-hive", to the file name of that driver's ODBC .ini
 * configuration file by exact string match against a fixed set of keys.
 */
namespace Garvovex.Connectors.Odbc
{
    public static class ODBCIniFileNames
    {
        /// <summary>
        /// Each constant holds only a bare file name with no directory part.
        /// </summary>
        public const string Redshift = "garvovex.amazonredshiftodbc.ini";
        public const string MSSQL = "simba.sqlserverodbc.ini";
        public const string GBQ = "garvovex.googlebigqueryodbc.ini";
        public const string Drill = "garvovex.drillodbc.ini";
        public const string Hive = "garvovex.hiveodbc.ini";
        public const string Impala = "garvovex.impalaodbc.ini";
        public const string MySQL = "garvovex.mysqlodbc.ini";
        public const string Oracle = "garvovex.oracleodbc.ini";
        public const string Postgres = "garvovex.postgresqlodbc.ini";
        public const string Presto = "garvovex.prestoodbc.ini";
        public const string Teradata = "garvovex.teradataodbc.ini";
        public const string Mongo = "garvovex.mongodbodbc.ini";
        public const string Phoenix = "garvovex.phoenixodbc.ini";
        public const string Spark = "garvovex.sparkodbc.ini";
        public const string Snowflake = "simba.snowflake.ini";
        /// <summary>
        /// Matching is exact and case-sensitive, so "MySQL" or " mysql" fall through to the default
        /// branch. A null key also reaches the default, because a switch on a null string matches
        /// no case label.
        /// </summary>
        public static string GetFileName(string driver)
        {
            switch (driver)
            {
                case "redshift":
                    return Redshift;
                // This constant is returned for two keys: "mssql" here and "azure_sql" below.
                case "mssql":
                    return MSSQL;
                case "gbq":
                    return GBQ;
                case "drill":
                    return Drill;
                case "apache-hive":
                    return Hive;
                case "impala":
                    return Impala;
                case "mysql":
                    return MySQL;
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
                case "azure_sql":
                    return MSSQL; //Azure SQL Server use SQL Server ini file
                case "snowflake":
                    return Snowflake;
                // Any unmatched key yields an empty string rather than an exception, so callers
                // have to test the result themselves.
                default:
                    return "";
            }
        }
    }
}
