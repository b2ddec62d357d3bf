/*
 * Builds ODBC connection strings, logs SQL statements when enabled, and turns driver exceptions
 * into OdbcSourceException messages for the user. The connection string starts from a driver name,
 * taken either from an explicit "drivername" property or from OdbcDriverService. SQL Server
 * encryption flags are normalised in place before the string is built. Error text is mapped to a
 * friendlier description by pulling out bracketed codes and looking them up in the OdbcErrorCodes
 * resources, trying the last code first. Settings come from one AppSettingsEx built when the class
 * is first used, so command-line overrides are read once.
 */
using Garvovex.Connectors.Common;
using System;
using System.Linq;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Odbc.DataContracts;
using Garvovex.Connectors.Odbc.Services;
using System.Text.RegularExpressions;
using System.Text;

namespace Garvovex.Connectors.Odbc.Utils
{
    public class OdbcConnectorUtils
    {
        private static AppSettingsEx _appSettingsEx = new AppSettingsEx();
        public static AppSettingsEx AppSettingEx { get { return _appSettingsEx; } }
        /// <summary>
        /// Matches a bracketed token such as "[08001]" and captures the inner text as Error.
        /// Because \w also covers digits, any run of letters, digits or underscores qualifies.
        /// </summary>
        private static Regex errorCodeRegex = new Regex(@"\[(?<Error>\d|\w+)\]",
                            RegexOptions.Compiled | RegexOptions.CultureInvariant);
        private const string DriverNamePropertyName = "drivername";

        /// <summary>
        /// Only for the "Garvovex-mssql" driver, rewrites Encrypt and TrustServerCertificate on the
        /// passed properties. Exactly "true" or "1" becomes "yes", and every other value, including
        /// "True", becomes "no". Properties that are absent stay absent.
        /// </summary>
        internal static void OverridePropertyValues(OdbcConnectionProperties odbcConnectionProperties, string driverName)
        {
            if (driverName == "Garvovex-mssql")
            {
                var Encrypt = odbcConnectionProperties.GetConnectionProperty("Encrypt");
                if (Encrypt != null)
                {
                    if (Encrypt.Value == "true" || Encrypt.Value == "1")
                    {
                        Encrypt.Value = "yes";
                    }
                    else
                    {
                        Encrypt.Value = "no";
                    }
                }

                var TrustServerCertificate = odbcConnectionProperties.GetConnectionProperty("TrustServerCertificate");
                if (TrustServerCertificate != null)
                {
                    if (TrustServerCertificate.Value == "true" || TrustServerCertificate.Value == "1")
                    {
                        TrustServerCertificate.Value = "yes";
                    }
                    else
                    {
                        TrustServerCertificate.Value = "no";
                    }
                }
            }
        }

        internal static string GetOdbcConnectionString(EnvironmentManager environmentManager, 
            OdbcDriverService service, OdbcConnectionProperties odbcConnectionProperties)
        {
            try
            {
                string driverName;
                // The name comparison is case-sensitive, so only a property named exactly
                // "drivername" bypasses the service lookup.
                driverName = odbcConnectionProperties.PropertiesList.Any(p => p.Name == DriverNamePropertyName)
                    ? odbcConnectionProperties.PropertiesList.First(p => p.Name == DriverNamePropertyName).Value
                    : service.GetDriverName(odbcConnectionProperties.Driver.Value);

                InstallationMode installationMode = environmentManager.GetInstallationMode();

                // Must run before ToConnectionString, because it edits the property values the
                // connection string is built from.
                OverridePropertyValues(odbcConnectionProperties, driverName);

                // On-premises installs name a configured data source (DSN=name), while other modes
                // name the driver directly (driver=name); both append the remaining properties.
                if (installationMode == InstallationMode.OnPrem)
                {
                    return String.Format("{0}={1};{2}", "DSN", driverName, odbcConnectionProperties.ToConnectionString(true, false));
                }
                else
                {
                    return String.Format("{0}={1};{2}", "driver", driverName, odbcConnectionProperties.ToConnectionString(true, false));
                }
            }
            catch (Exception e)
            {
                // Any failure above, such as one from the driver lookup, is rethrown with only its
                // message inserted into a localised template.
                throw new Exception(String.Format(LocalizableResources.OdbcConnectorUtils_GetOdbcConnectionString_Unable_to_construct_ODBC_connection_string_, e.Message));
            }
        }

        internal static void LogSQLStatement(string sourceQueryText, string driver)
        {
            // Logs only when the setting is exactly lowercase "true", whether it comes from a
            // command-line override or from the config file.
            if (AppSettingEx["LogSQLStatements"] == "true")
            {
                LoggingService.GetLog().InfoFormat("driver= {0}", driver);
                LoggingService.GetLog().InfoFormat("Executing SQL statement: {0}", sourceQueryText.Replace("\r", "").Replace("\n", ""));
            }
        }

        internal static OdbcSourceException ReplaceException(Exception exception, string connectionString)
        {
            string message = exception.GetBaseException().Message;

            // Check if the message is null or empty
            string replacementMessage = null;
            // An empty message passes through the Teradata checks unmatched, so it ends up
            // returning the generic ODBC error.
            if (string.IsNullOrEmpty(message))
            {
                replacementMessage = Garvovex.Connectors.Odbc.Utils.LocalizableResources.OdbcErrorMessage;
            }

            // Handle Teradata Utilities missing modules error
            if (message.Contains("Garvovex-teradata") &&
                message.Contains("126: The specified module could not be found"))
            {
                replacementMessage = LocalizableResources.OdbcConnectorUtils_ReplaceMessageInException_TeradataUtils;
            }

            // Teradata Utilites can't be used with User DSN
            if (connectionString.Contains("DSN=Garvovex-teradata") &&
                message.Contains("Data source name not found and no default driver specified"))
            {
                // Keeps the driver's own message and appends the explanatory hint after it.
                replacementMessage = String.Format("{0}. {1}", message, LocalizableResources.OdbcConnectorUtils_ReplaceMessageInException_UserDSN_TeradataUtils);
            }

            // Any special case above returns at once, with an empty string as the second argument.
            if (!string.IsNullOrEmpty(replacementMessage))
            {
                return new OdbcSourceException(replacementMessage, string.Empty);
            }

            // Sometimes the Odbc Driver returns a repeating message like: 
            // iERROR: -9861 EOF Verify the password and/or rights of Teradata User.
            // iERROR: -9861 EOF Verify the password and/or rights of Teradata User. 
            // We should detect this situation and only use one of the messages
            string myMessage;
            // Example: the 10-character message "abcd\r\nabcd" gives str1 = Substring(0, 4) =
            // "abcd" and str2 = Substring(6) = "abcd". They match, so only "abcd" is kept. The two
            // middle characters are dropped as the separator, and messages of odd length are not
            // checked.
            if (message.Length % 2 == 0)
            {
                // We take the string then split it in 2, and we test to see if the two parts are identical
                string str1 = message.Substring(0, message.Length / 2 - 1);
                string str2 = message.Substring(message.Length / 2 + 1);
                if (str1.Equals(str2))
                {
                    message = str1;
                }
            }
            // myMessage keeps the raw, possibly halved text as the exception's second argument,
            // while the first argument carries the friendly text.
            myMessage = message;
            // Get specific error message and append to main error message
            string errorDescription = GetDescriptionForError(message);

            if (string.IsNullOrEmpty(errorDescription))
            {
                replacementMessage = Garvovex.Connectors.Odbc.Utils.LocalizableResources.OdbcErrorMessage;
            }
            else
            {
                replacementMessage = string.Format(Garvovex.Connectors.Odbc.Utils.LocalizableResources.OdbcFullErrorMessageTemplate, errorDescription);
            }
            if (string.IsNullOrEmpty(replacementMessage))
            {
                replacementMessage = Garvovex.Connectors.Odbc.Utils.LocalizableResources.OdbcConnectorSourceConnection_Cannot_connect_to_database;
            }

            return new OdbcSourceException(replacementMessage, myMessage);
        }

        private static string GetDescriptionForError(string errorString)
        {
            var matchResults = errorCodeRegex.Matches(errorString);
            string description = string.Empty;

            //we should go over the matches from the last to the first,
            //because the last one is the innermost error
            int matchCount = matchResults.Count;
            // The post-decrement walks indices Count-1 down to 0. With zero matches the loop never
            // runs and an empty string is returned.
            while (matchCount-- > 0)
            {
                if (matchResults[matchCount].Success)
                {
                    Group errorCodeGroup = matchResults[matchCount].Groups["Error"];
                    if (errorCodeGroup.Success)
                    {
                        // Leading zeros and spaces are stripped, so "[08001]" looks up the
                        // resource key "8001".
                        string errorCode = errorCodeGroup.Value.TrimStart('0', ' ');
                        description = Garvovex.Connectors.Odbc.Utils.OdbcErrorCodes.ResourceManager.GetString(errorCode, Garvovex.Connectors.Odbc.Utils.OdbcErrorCodes.Culture);
                        if (!string.IsNullOrEmpty(description))
                        {
                            return description;
                        }
                    }
                }
            }
            // GetString returns null for an unknown key, so a miss on the last code tried is
            // normalised to an empty string.
            return description ?? string.Empty;
        }
    }
}
