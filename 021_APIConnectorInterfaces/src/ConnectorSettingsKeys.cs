/*
 * Names of the connector setting keys for OAuth client credentials, the redirect URL and whether
 * localhost access is allowed.
 */
namespace APIConnectorInterfaces
{
    public static class ConnectorSettingsKeys
    {
        public static readonly string ClientId = "ClientID";
        public static readonly string ClientSecret = "ClientSecret";
        public static readonly string RedirectUrl = "RedirectUrl";
        public static readonly string AllowLocalHostAccess = "AllowLocalHostAccess";
    }
}
