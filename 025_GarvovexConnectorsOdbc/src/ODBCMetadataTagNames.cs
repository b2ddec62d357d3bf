/*
 * Metadata tag name under which the ODBC query command timeout is stored.
 */
namespace Garvovex.Connectors.Odbc
{
    public static class ODBCMetadataTagNames
    {
        public const string OdbcQueryCommandTimeout = "odbcQueryCommandTimeout";
    }
}
