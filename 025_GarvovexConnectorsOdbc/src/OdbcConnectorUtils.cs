using System;
using System.Linq;
using System.Text.RegularExpressions;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Logging;
using Garvovex.Connectors.Odbc.Services;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SDK.Common.Services;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.Odbc
{
    /// <summary>
    /// The ODBC connection string of a connection, the connector's settings, and the driver's errors
    /// as the user sees them.
    /// </summary>
    public static class OdbcConnectorUtils
    {
        /// <summary>Built once, when the type initializes, so command-line overrides are read a single time.</summary>
        private static readonly AppSettingsEx _appSettingsEx = new AppSettingsEx();
        public static AppSettingsEx AppSettingEx { get { return _appSettingsEx; } }

        /// <summary>One driver error as System.Data.Odbc writes it: "ERROR [28P01] text".</summary>
        private static readonly Regex odbcErrorRegex = new Regex(@"^(?<Level>\w+) \[(?<State>\w+)\] ?(?<Text>.*)$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.Singleline);
        private const string DriverNamePropertyName = "drivername";

        /// <summary>"true" or "false" in the environment variable, else the default.</summary>
        public static bool GetBooleanEnvironmentVariable(string name, bool defaultValue = false)
        {
            return bool.TryParse(Environment.GetEnvironmentVariable(name), out var value) ? value : defaultValue;
        }

        /// <summary>The SQL Server driver takes "yes" or "no" where the properties say "true" or "1".</summary>
        internal static void OverridePropertyValues(OdbcConnectionProperties odbcConnectionProperties, string driverName)
        {
            if (driverName == "Garvovex-mssql")
            {
                foreach (var property in new[] { odbcConnectionProperties.GetConnectionProperty("Encrypt"), odbcConnectionProperties.GetConnectionProperty("TrustServerCertificate") }.Where(p => p != null))
                {
                    property.Value = property.Value == "true" || property.Value == "1" ? "yes" : "no";
                }
            }
        }

        /// <summary>
        /// "DSN=name;" on a server install, else "driver=name;", then the source properties. The name is
        /// the connection's drivername, else the driver's own ("Garvovex-postgres"). A connection signed
        /// in with OAuth gets a fresh access token first.
        /// </summary>
        internal static string GetOdbcConnectionString(EnvironmentManager environmentManager,
            OdbcDriverService service, OdbcConnectionProperties odbcConnectionProperties, IOAuthHelper oauthHelper)
        {
            try
            {
                var driverName = odbcConnectionProperties.GetConnectionProperty(DriverNamePropertyName)?.Value;
                if (string.IsNullOrEmpty(driverName))
                {
                    driverName = service.GetDriverName(odbcConnectionProperties.Driver.Value);
                }

                OverridePropertyValues(odbcConnectionProperties, driverName);

                var accessToken = odbcConnectionProperties.GetConnectionPropertyByMetadataTag("OAuthAccessToken");
                if (accessToken != null && !string.IsNullOrEmpty(odbcConnectionProperties.GetConnectionPropertyByMetadataTag("OAuthEncryptedRefreshToken")?.Value))
                {
                    accessToken.Value = oauthHelper.UpdateOAuthToken(odbcConnectionProperties, odbcConnectionProperties.GetOAuthServerSettings());
                }

                var keyword = environmentManager.GetInstallationMode() == InstallationMode.OnPrem ? "DSN" : "driver";
                return String.Format("{0}={1};{2}", keyword, driverName, odbcConnectionProperties.ToConnectionString(true, false));
            }
            catch (Exception e)
            {
                throw new Exception(String.Format(LocalizableResources.OdbcConnectorUtils_GetOdbcConnectionString_Unable_to_construct_ODBC_connection_string_, e.Message));
            }
        }

        /// <summary>Logs the statement on one line when the LogSQLStatements setting is "true".</summary>
        internal static void LogSQLStatement(string sourceQueryText, string driver, EngineCallContext callContext)
        {
            if (AppSettingEx["LogSQLStatements"] == "true")
            {
                ODBCLogger.Info($"driver= {driver}", callContext);
                ODBCLogger.Info($"Executing SQL statement: {sourceQueryText.Replace("\r", "").Replace("\n", "")}", callContext);
            }
        }

        /// <summary>
        /// The driver's error for the user: "ERROR (28P01)> text", the driver's own text as detail. A
        /// repeated message is told once. A missing certificate (error 1140) tells how the connection's
        /// credential encryption bears on it, when that is known.
        /// </summary>
        internal static OdbcSourceException ReplaceException(Exception exception, string connectionString, bool? isEncryptionEnabled)
        {
            string message = exception.GetBaseException().Message;
            if (string.IsNullOrEmpty(message))
            {
                return new OdbcSourceException(LocalizableResources.OdbcConnectorSourceConnection_Cannot_connect_to_database, string.Empty);
            }

            if (message.Contains("Garvovex-teradata") && message.Contains("126: The specified module could not be found"))
            {
                return new OdbcSourceException(LocalizableResources.OdbcConnectorUtils_ReplaceMessageInException_TeradataUtils, string.Empty);
            }

            if (isEncryptionEnabled.HasValue && message.Contains(OdbcErrorCodesStrings.MissingCertificateError))
            {
                return new OdbcSourceException(isEncryptionEnabled.Value
                    ? LocalizableResources.EncryptionErrorMessage_encryption_enabled
                    : LocalizableResources.EncryptionErrorMessage_encryption_disabled, message);
            }

            // Some drivers repeat their message; the halves around its middle two characters are compared.
            if (message.Length % 2 == 0 && message.Substring(0, message.Length / 2 - 1) == message.Substring(message.Length / 2 + 1))
            {
                message = message.Substring(0, message.Length / 2 - 1);
            }

            var match = odbcErrorRegex.Match(message.Trim());
            var replacementMessage = match.Success
                ? string.Format(LocalizableResources.OdbcErrorMessage, match.Groups["Level"].Value, match.Groups["State"].Value, match.Groups["Text"].Value)
                : message;
            return new OdbcSourceException(replacementMessage, message);
        }
    }
}
