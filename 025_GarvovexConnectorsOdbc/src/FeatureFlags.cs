/*
 * Holds the string key that names the ODBC connection cache feature flag.
 */
namespace Garvovex.Connectors.Odbc
{
    public class FeatureFlags
    {
        public static string DC_ODBC_CONNECTION_CACHE = "DC_ODBC_CONNECTION_CACHE";
    }
}
