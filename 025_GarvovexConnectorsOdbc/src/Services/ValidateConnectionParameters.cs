/*
 * Checks ODBC connection properties in stages, throwing InvalidConnectionPropertiesException,
 * OdbcSourceException or a plain Exception when a check fails. Validate runs before connecting: it
 * does shared checks on the port, the query timeout and the bulk-reader string length, then calls
 * a driver-specific method chosen by the "driver" property. PostConnectionValidate works on an
 * open connection and asks the server whether the configured Athena tables, Teradata database or
 * Snowflake warehouse can be reached. ValidateMissingCredentials applies only when credentials are
 * kept separately, and decides per driver and authentication mode which user and password
 * properties must be non-blank. Numeric ranges go through ValidateNumber, whose bounds are
 * inclusive.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.Linq;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;

namespace Garvovex.Connectors.Odbc.Services
{
    public class ValidateConnectionParameters
    {
        public static void Validate(OdbcConnectionProperties connectionProperties)
        {
            // First throws InvalidOperationException when no property is named "driver", so a
            // property list without it fails here before any other check.
            string driver =
                connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;

            // The port is found by metadata tag rather than by name. When no property carries the
            // tag, the range check is skipped.
            if (connectionProperties.GetConnectionPropertyByMetadataTag("port") != null)
            {
                // Only Oracle can bypass the port check. USETNS must be exactly "1" or lowercase
                // "true"; any other value, or no USETNS property, still validates the port.
                var useTns = driver == "oracle"
                    ? connectionProperties.PropertiesList.FirstOrDefault(p => p.Name == "USETNS")
                    : null;

                if (useTns == null || (useTns.Value != "1" && useTns.Value != "true"))
                {
                    // The port must parse as an integer from 0 through 65535. For example, "1521"
                    // passes, while "70000" and "" throw.
                    ValidateNumber(connectionProperties.GetConnectionPropertyByMetadataTag("port").Value, 0, 65535,
                        LocalizableResources.Invalid_Port_Number);
                }
            }

            if (connectionProperties.GetConnectionPropertyByMetadataTag("odbcQueryCommandTimeout") != null)
            {
                int odbcQueryCommandTimeout;
                // Non-integer text and values outside 30–65535 throw. For example, "29" throws and
                // "30" passes.
                if (!int.TryParse(connectionProperties.GetConnectionPropertyByMetadataTag("odbcQueryCommandTimeout").Value, out odbcQueryCommandTimeout)
                    || odbcQueryCommandTimeout < 30 || odbcQueryCommandTimeout > 65535)
                {
                    throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_Query_Timeout_Value);
                }
            }

            var useBulkReader = connectionProperties.GetConnectionProperty("useBulkReader");

            // The bulk reader counts as on only for "1" or lowercase "true". Only then is
            // maxStringLength checked against 256–16384, and a missing maxStringLength is
            // accepted.
            if (useBulkReader != null && (useBulkReader.Value == "1" || useBulkReader.Value == "true"))
            {
                var maxStringLength = connectionProperties.GetConnectionProperty("maxStringLength");
                if (maxStringLength != null)
                {
                    ValidateNumber(maxStringLength.Value, 256, 16384, LocalizableResources.Invalid_MaxStringLength_BulkReader);
                }
            }

            // Drivers with no case here, such as oracle or postgres, get only the shared checks
            // above. azure_sql and azure-synapse share one check.
            switch (driver)
            {
                case "athena":
                    ValidateAthenaParameters(connectionProperties);
                    break;
                case "drill":
                    ValidateDrillParameters(connectionProperties);
                    break;
                case "azure_sql":
                    ValidateAzureSQLParameters(connectionProperties);
                    break;
                case "azure-synapse":
                    ValidateAzureSQLParameters(connectionProperties);
                    break;
                case "gbq":
                    ValidateGbqParameters(connectionProperties);
                    break;
                case "mssql":
                    ValidateMsSQLParameters(connectionProperties);
                    break;
                case "snowflake":
                    ValidateSnowflakeParameters(connectionProperties);
                    break;
                case "impala":
                    ValidateImpalaParameters(connectionProperties);
                    break;
                case "apache-hive":
                    ValidateHiveParameters(connectionProperties);
                    break;
                case "redshift":
                    ValidateRedshiftParameters(connectionProperties);
                    break;
                case "teradata":
                    ValidateTeradataParameters(connectionProperties);
                    break;
                case "databricks":
                    ValidateDatabricksParameters(connectionProperties);
                    break;
            }
        }
        
        /// <summary>
        /// Every case queries the server, so the connection must already be open. Drivers without a
        /// case pass unchanged, and unlockFunctionsMap and sourceConnectionString are used only for
        /// Teradata.
        /// </summary>
        public static void PostConnectionValidate(OdbcConnection connection, OdbcConnectionProperties connectionProperties, 
            Dictionary<string, Action<string>> unlockFunctionsMap, string sourceConnectionString)
        {
            string driver = connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;

            switch (driver)
            {
                case "athena":
                    {
                        string database = connectionProperties.GetConnectionPropertyByMetadataTag("database")?.Value;
                        string owner = connectionProperties.GetConnectionPropertyByMetadataTag("owner")?.Value;

                        // An empty database or owner becomes a null restriction, which places no
                        // filter on that level. The returned table list is discarded, so this call
                        // only surfaces errors the driver raises for the catalog or schema.
                        connection.GetSchema(OdbcMetaDataCollectionNames.Tables, new[]
                            {
                                string.IsNullOrEmpty(database) ? null : database,
                                string.IsNullOrEmpty(owner) ? null : owner
                            });

                        break;
                    }
                case "teradata":
                    {
                        // Requires a property tagged database to be present.
                        var database = connectionProperties.GetConnectionPropertyByMetadataTag("database").Value;
                         
                        // The indexer throws KeyNotFoundException if the map has no "teradata"
                        // entry. The unlock runs before the database query below.
                        unlockFunctionsMap[driver].Invoke(sourceConnectionString);

                        // The server's current database is compared with the configured name
                        // case-insensitively, so "Sales" matches "SALES". A null result skips the
                        // comparison.
                        var currentDatabase = new OdbcCommand("SELECT DATABASE", connection).ExecuteScalar();
                         
                        if (currentDatabase != null && !currentDatabase.ToString().ToLower().Equals(database.ToLower()))
                        {
                            throw new OdbcSourceException(LocalizableResources.OdbcErrorMessage,
                                string.Format(LocalizableResources.OdbcConnectorSourceConnection_Database_doesnt_exist, database));
                        }
                        break;
                    }
                case "redshift":
                    {
                        ValidateRedshiftParameters(connectionProperties);
                        
                        break;
                    }
                case "snowflake":
                    {
                        // First throws if no property is named warehouse. An empty value skips the
                        // server check.
                        string warehouse =
                            connectionProperties.PropertiesList.First(p => p.Name == "warehouse").Value;

                        if (!string.IsNullOrEmpty(warehouse))
                        {
                            // Backslashes and single quotes are each doubled before the name goes
                            // inside the quoted LIKE pattern. For example, O'Neil becomes O''Neil.
                            var escapedWarehouse = warehouse.Replace("\\", "\\\\").Replace("'", "''");
                            using (var warehouseCommand = new OdbcCommand("SHOW WAREHOUSES LIKE '" + escapedWarehouse + "'", connection))
                            using (var idReader = warehouseCommand.ExecuteReader())
                            {
                                // No rows means the server listed no warehouse matching the name.
                                if (idReader != null && !idReader.HasRows)
                                {
                                    throw new OdbcSourceException(LocalizableResources.OdbcErrorMessage,
                                        string.Format(LocalizableResources.OdbcConnectorSourceConnection_Warehouse_doesnt_exist, warehouse));
                                }
                            }
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Returns at once unless separateCredentials equals "true", ignoring case. Drivers not
        /// listed below, and auth modes that need no credentials, pass without error.
        /// </summary>
        public static void ValidateMissingCredentials(OdbcConnectionProperties connectionProperties)
        {
            var separateCredentials = connectionProperties.GetConnectionProperty("separateCredentials")?.Value;

            if (string.IsNullOrWhiteSpace(separateCredentials)
                || string.Compare(separateCredentials, "true", true) != 0)
            {
                return;
            }

            var driver = connectionProperties.PropertiesList.First(p => p.Name == "driver").Value;

            // Blank means null, empty or whitespace. Property names differ by driver (pwd versus
            // password), so each case names its own.
            Func<string, bool> missingCredentials = propertyName => string.IsNullOrWhiteSpace(connectionProperties.GetStringValue(propertyName));

            string authMech;
            var isMissingCredential = false;

            switch (driver)
            {
                case "athena":
                    var athenaAuthMech = connectionProperties.GetStringValue("AuthenticationType");
                    if (athenaAuthMech == "IAM\u00A0Credentials")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("pwd");
                    }
                    break;
                case "drill":
                    var drillAuthMech = connectionProperties.GetStringValue("AuthenticationType");
                    // Drill checks credentials only for the "Plain" authentication type.
                    if (drillAuthMech == "Plain")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("pwd");
                    }
                    break;

                // Redshift always requires uid and pwd, whatever its auth mode.
                case "redshift":
                    isMissingCredential = missingCredentials("uid");
                    isMissingCredential |= missingCredentials("pwd");
                    break;
                case "apache-hive":
                    // AuthMech "2" needs only a user name, "3" needs a user name and a password,
                    // and any other value needs nothing.
                    authMech = connectionProperties.GetStringValue("AuthMech");
                    if (authMech == "2")
                    {
                        isMissingCredential = missingCredentials("uid");
                    }
                    else if (authMech == "3")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("password");
                    }
                    break;
                case "impala":
                    authMech = connectionProperties.GetStringValue("AuthMech");
                    if (authMech == "3")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("password");
                    }
                    break;
                // These drivers always require uid and password, with no dependence on an auth
                // mode.
                case "mssql":
                case "mysql":
                case "oracle":
                case "azure_sql":
                case "azure-synapse":
                case "teradata":
                case "postgres":
                    isMissingCredential = missingCredentials("uid");
                    isMissingCredential |= missingCredentials("password");
                    break;
                case "apache-spark":
                case "databricks":
                    // Same rule as Hive, except the password property is pwd.
                    authMech = connectionProperties.GetStringValue("AuthMech");
                    if (authMech == "2")
                    {
                        isMissingCredential = missingCredentials("uid");
                    }
                    else if (authMech == "3")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("pwd");
                    }
                    break;
                case "apache-phoenix":
                    authMech = connectionProperties.GetStringValue("AuthMech");
                    // Phoenix requires uid and pwd only when AuthMech is "1".
                    if (authMech == "1")
                    {
                        isMissingCredential = missingCredentials("uid");
                        isMissingCredential |= missingCredentials("pwd");
                    }
                    break;
                case "snowflake":
                    var accessToken = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthAccessToken")?.Value;
                    // Counts as missing only when both the password and the OAuth access token,
                    // found by metadata tag, are blank; either one is enough.
                    isMissingCredential = missingCredentials("password") && string.IsNullOrWhiteSpace(accessToken);
                    break;
            }

            if (isMissingCredential)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Missing_User_Credentials);
            }
        }

        /// <summary>
        /// Throws errorMessage when number is null, not an integer, or outside minValue..maxValue
        /// inclusive. Text above Int32.MaxValue fails to parse, so "2147483648" throws even where
        /// the upper bound is Int32.MaxValue.
        /// </summary>
        private static void ValidateNumber(string number, int minValue, int maxValue, string errorMessage)
        {
            int portProperty;
            if (!int.TryParse(number, out portProperty)
                || portProperty < minValue
                || portProperty > maxValue)
            {
                throw new InvalidConnectionPropertiesException(errorMessage);
            }
        }

        /// <summary>
        /// Each property is read with First, so a missing AwsRegion or AuthenticationType, or a
        /// missing uid or pwd under IAM credentials, throws InvalidOperationException before its
        /// blank check.
        /// </summary>
        public static void ValidateAthenaParameters(OdbcConnectionProperties connectionProperties)
        {
            var awsRegion =
                connectionProperties.PropertiesList.First(p => p.Name == "AwsRegion").Value;
            if (string.IsNullOrWhiteSpace(awsRegion))
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.AwsRegion_Must_Be_Provided_Athena);
            }

            var authMech =
                connectionProperties.PropertiesList.First(p => p.Name == "AuthenticationType").Value;

            // The error messages call uid the access key and pwd the secret key. Both are required
            // only for this authentication type.
            if (authMech == "IAM\u00A0Credentials")
            {
                var uid =
                    connectionProperties.PropertiesList.First(p => p.Name == "uid").Value;
                if (string.IsNullOrWhiteSpace(uid))
                {
                    throw new InvalidConnectionPropertiesException(LocalizableResources.AccessKey_Must_Be_Provided_Athena);
                }

                var pwd =
                    connectionProperties.PropertiesList.First(p => p.Name == "pwd").Value;
                if (string.IsNullOrWhiteSpace(pwd))
                {
                    throw new InvalidConnectionPropertiesException(LocalizableResources.SecretKey_Must_Be_Provided_Athena);
                }
            }
        }

        /// <summary>
        /// The proxy, large-result and HTAPI checks run first. Then RowsFetchedPerBlock,
        /// DefaultStringColumnLength and Timeout must each be a non-negative integer, so a blank or
        /// absent value also throws.
        /// </summary>
        public static void ValidateGbqParameters(OdbcConnectionProperties connectionProperties)
        {
            ValidateGbqProxyParameters(connectionProperties);
            ValidateGbqLargeResultSets(connectionProperties);
            ValidateGbqHtapiParameters(connectionProperties);

            var rowsFetchedPerBlock = connectionProperties.GetStringValue("RowsFetchedPerBlock");
            ValidateNumber(rowsFetchedPerBlock, 0, Int32.MaxValue, LocalizableResources.InvalidGbqRowsFetchedPerBlock);

            var defaultStringColumnLength = connectionProperties.GetStringValue("DefaultStringColumnLength");
            ValidateNumber(defaultStringColumnLength, 0, Int32.MaxValue, LocalizableResources.InvalidGbqDefaultStringColumnLength);

            var timeout = connectionProperties.GetStringValue("Timeout");
            ValidateNumber(timeout, 0, Int32.MaxValue, LocalizableResources.InvalidGbqRetryTimeout);
        }

        public static void ValidateGbqLargeResultSets(OdbcConnectionProperties connectionProperties) { }

        public static void ValidateGbqHtapiParameters(OdbcConnectionProperties connectionProperties)
        {
            // When the system trust store is used, every HTAPI check is skipped, including the
            // TrustedCerts requirement.
            var useSystemTrustSchore = connectionProperties.GetBoolValue("UseSystemTrustStore");
            if (useSystemTrustSchore)
            {
                return;
            }

            var htapiEnabled = connectionProperties.GetBoolValue("EnableHTAPI");
            if (htapiEnabled)
            {
                var minResultsActivationRatio = connectionProperties.GetStringValue("HTAPI_MinActivationRatio");
                var minResultsSize = connectionProperties.GetStringValue("HTAPI_MinResultsSize");

                // The activation ratio may be 0, but the minimum results size must be at least 1.
                // Both are checked only when HTAPI is enabled.
                ValidateNumber(minResultsActivationRatio, 0, Int32.MaxValue, LocalizableResources.Invalid_HTAPI_MinActivationRatio);
                ValidateNumber(minResultsSize, 1, Int32.MaxValue, LocalizableResources.Invalid_HTAPI_MinResultsSize);

                // A TrustedCerts path is required for HTAPI; only its presence is checked, not
                // whether the file exists.
                var trustedCerts = connectionProperties.GetStringValue("TrustedCerts");
                if (String.IsNullOrEmpty(trustedCerts))
                {
                    throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_TrustedCertsPath);
                }
            }
        }

        public static void ValidateGbqProxyParameters(OdbcConnectionProperties connectionProperties) 
        {
            // The proxy port is checked, in 0–65535, only when UseProxy is true.
            var useProxy = connectionProperties.GetBoolValue("UseProxy");
            if (useProxy)
            {
                var proxyPort = connectionProperties.GetStringValue("ProxyPort");
                ValidateNumber(proxyPort, 0, 65535, LocalizableResources.Invalid_Port_Number);
            }
        }

        /// <summary>
        /// Four properties, each required by First and parsed into the same variable.
        /// HandshakeTimeout, StringColumnLength and QueryTimeout must lie in 0–65535, and
        /// NumberOfPrefetchBuffers in 1–65535; for example, a prefetch count of "0" throws.
        /// </summary>
        public static void ValidateDrillParameters(OdbcConnectionProperties connectionProperties)
        {
            int portProperty;

            var handshakeTimeout =
                connectionProperties.PropertiesList.First(p => p.Name == "HandshakeTimeout").Value;
            if (!int.TryParse(handshakeTimeout, out portProperty)
                || portProperty < 0
                || portProperty > 65535)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_HandshakeTimeout_Drill);
            }

            var numPrefetchBuffers =
                connectionProperties.PropertiesList.First(p => p.Name == "NumberOfPrefetchBuffers").Value;
            if (!int.TryParse(numPrefetchBuffers, out portProperty)
                || portProperty < 1
                || portProperty > 65535)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_NumberOfPrefetchBuffers_Drill);
            }

            var stringColumnLength =
                connectionProperties.PropertiesList.First(p => p.Name == "StringColumnLength").Value;
            if (!int.TryParse(stringColumnLength, out portProperty)
                || portProperty < 0
                || portProperty > 65535)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_StringColumnLength_Drill);
            }

            var queryTimeout =
                connectionProperties.PropertiesList.First(p => p.Name == "QueryTimeout").Value;
            if (!int.TryParse(queryTimeout, out portProperty)
                || portProperty < 0
                || portProperty > 65535)
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_QueryTimeout_Drill);
            }
        }

        /// <summary>
        /// The database is looked up by property name, not metadata tag, and must not be blank.
        /// First throws if no property is named database.
        /// </summary>
        public static void ValidateAzureSQLParameters(OdbcConnectionProperties connectionProperties)
        {
            var database =
                connectionProperties.PropertiesList.First(p => p.Name == "database").Value;
            if (string.IsNullOrWhiteSpace(database))
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Database_Name_must_Be_Provided_AzureSQL);
            }
        }

        /// <summary>
        /// Only an authenticator of exactly "oauth" triggers more checks. A missing or blank
        /// authenticator, or any other value, passes.
        /// </summary>
        public static void ValidateSnowflakeParameters(OdbcConnectionProperties connectionProperties)
        {
            var authenticator = connectionProperties.PropertiesList
                .FirstOrDefault(p => p.Name == "authenticator")?.Value;
            
            if (string.IsNullOrWhiteSpace(authenticator))
            {
                return;
            }

            if (authenticator == "oauth")
            {
                ValidateOAuthServerParameters(connectionProperties);
            }
        }

        public static void ValidateDatabricksParameters(OdbcConnectionProperties connectionProperties)
        {
            // Only AuthMech "11" is checked. It needs SSL on, plus a non-blank TenantId and
            // non-blank OAuth client id and secret found by metadata tag; any other AuthMech
            // passes.
            var authMech = connectionProperties.GetStringValue("AuthMech");
            if (!string.IsNullOrEmpty(authMech))
            {
                if (authMech == "11")
                {
                    var isSslEnabled = connectionProperties.GetBoolValue("SSL");
                    if (!isSslEnabled)
                    {
                        throw new InvalidConnectionPropertiesException(LocalizableResources.Ssl_must_be_enabled_Databricks);
                    }
                    
                    var tenantId = connectionProperties.GetStringValue("TenantId");
                    var clientId = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthClientId")?.Value;
                    var clientSecret = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthClientSecret")?.Value;
                    
                    if (string.IsNullOrWhiteSpace(tenantId) || 
                        string.IsNullOrWhiteSpace(clientId) ||
                        string.IsNullOrWhiteSpace(clientSecret))
                    {
                        throw new InvalidConnectionPropertiesException(LocalizableResources.Missing_OAuth_Server_Parameters);
                    }
                }
            }
        }
        
        /// <summary>
        /// The delegation check runs only for trusted connections.
        /// </summary>
        public static void ValidateMsSQLParameters(OdbcConnectionProperties connectionProperties)
        {
            if (connectionProperties.TrustedConnection)
            {
                ValidateDelegationUIDPwd(connectionProperties);
            }
        }

        /// <summary>
        /// The delegation check runs only when AuthMech is "1"; other values pass.
        /// </summary>
        public static void ValidateImpalaParameters(OdbcConnectionProperties connectionProperties)
        {
            if (connectionProperties.GetConnectionProperty("AuthMech").Value == "1")
            {
                ValidateDelegationUIDPwd(connectionProperties);
            }
        }

        /// <summary>
        /// The delegation check runs only when AuthMech is "1"; other values pass.
        /// </summary>
        public static void ValidateHiveParameters(OdbcConnectionProperties connectionProperties)
        {
            if (connectionProperties.GetConnectionProperty("AuthMech").Value == "1")
            {
                ValidateDelegationUIDPwd(connectionProperties);
            }
        }

        /// <summary>
        /// The delegation check runs only when integrated security is on.
        /// </summary>
        public static void ValidateTeradataParameters(OdbcConnectionProperties connectionProperties)
        {
            if (connectionProperties.UseIntegratedSecurity)
            {
                ValidateDelegationUIDPwd(connectionProperties);
            }
        }

        public static void ValidateRedshiftParameters(OdbcConnectionProperties connectionProperties)
        {
        }

        /// <summary>
        /// Runs only when a delegation user name is set. The name must contain a backslash, as in
        /// DOMAIN\UserId, and the name and password must pass
        /// ActiveDirectoryLookupService.ValidateUserCredentials. Failures throw a plain Exception,
        /// not InvalidConnectionPropertiesException, so a caller catching only the latter will not
        /// catch them.
        /// </summary>
        private static void ValidateDelegationUIDPwd(OdbcConnectionProperties connectionProperties)
        {
            if (!String.IsNullOrWhiteSpace(connectionProperties.DelegationUidSr))
            {
                try
                {
                    if (!connectionProperties.DelegationUidSr.Contains("\\"))
                    {
                        throw new Exception("Delegation user name must be in DOMAIN\\UserId format");
                    }
                    if (!ActiveDirectoryLookupService.ValidateUserCredentials(connectionProperties.DelegationUidSr, connectionProperties.DelegationPassword))
                    {
                        throw new Exception("Credentials for delegation are not valid.");
                    }
                }
                catch
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// All four values, found by metadata tag, must be non-blank. Only then are both server
        /// URLs checked with ValidUrl, so blank values report missing parameters rather than an
        /// invalid URL.
        /// </summary>
        private static void ValidateOAuthServerParameters(OdbcConnectionProperties connectionProperties)
        {
            var oAuthServerAuthUrl = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthServerAuthUrl")?.Value;
            var oAuthServerTokenUrl = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthServerTokenUrl")?.Value;
            var oAuthClientId = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthClientId")?.Value;
            var oAuthClientSecret = connectionProperties.GetConnectionPropertyByMetadataTag("OAuthClientSecret")?.Value;

            if (string.IsNullOrWhiteSpace(oAuthServerAuthUrl) ||
                string.IsNullOrWhiteSpace(oAuthServerTokenUrl) ||
                string.IsNullOrWhiteSpace(oAuthClientId) ||
                string.IsNullOrWhiteSpace(oAuthClientSecret))
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Missing_OAuth_Server_Parameters);
            }

            if (!ValidUrl(oAuthServerAuthUrl) || !ValidUrl(oAuthServerTokenUrl))
            {
                throw new InvalidConnectionPropertiesException(LocalizableResources.Invalid_OAuth_Server_Url);
            }
        }
        
        private static bool ValidUrl(string url, bool secure = true)
        {
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return false;
            }

            return secure ? uri.Scheme == Uri.UriSchemeHttps : uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps;
        }
    }
}
