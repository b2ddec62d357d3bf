/*
 * Connection string helpers for the custom factories. OverrideCustomRole finds a "role" property
 * among the user parameters and, for Snowflake driver strings, writes it in through
 * OverrideProperty after quoting it with QuoteAttributeValue.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Garvovex.Connectors.SDK.Common.Commands;
using Garvovex.Connectors.SDK.Common.DataContracts;

namespace Garvovex.Connectors.Odbc.JSON.Commands
{
    public class OdbcCommandsUtils
    {

        public static string OverrideProperty(string connectionString, string propertyName, string propertyValue)
        {
            if (CheckProperty(connectionString, propertyName, string.Empty))
            {
                // The lazy pattern replaces every "name=...;" span up to its next semicolon; for
                // example "driver=snowflake;role=a;" with value b becomes
                // "driver=snowflake;role=b;".
                var propertyToReplace = new Regex(propertyName + "=.+?;");
                var propertyToAdd = propertyName + "=" + propertyValue + ";";
                return propertyToReplace.Replace(connectionString, match => propertyToAdd);
            }
            // When the name is absent, the pair is appended with a trailing semicolon.
            return connectionString + propertyName + "=" + propertyValue + ";";

        }

        /// <summary>
        /// Contains is case-sensitive, so "Driver=Snowflake" does not satisfy a check for "driver"
        /// and "snowflake"; an empty value tests only for "name=".
        /// </summary>
        public static bool CheckProperty(string connectionString, string propertyName, string propertyValue)
        {
            var propertyToCheck = propertyName + "=" + propertyValue;
            return connectionString.Contains(propertyToCheck);
        }
        
        public static string OverrideCustomRole(string[] userParameters, string connectionString, int customParametersIndex)
        {
            // Properties are read starting at customParametersIndex; if none are found, the
            // connection properties form at the same index is tried.
            var customParams = CommandUtils.GetPropertiesFromUserParameters(userParameters, customParametersIndex);
            if (customParams == null || !customParams.Any())
            {
                customParams = CommandUtils.GetConnectionPropertiesFromUserParameters(userParameters, customParametersIndex);
            }
            if (customParams != null && customParams.Any())
            {
                // Takes the first property named exactly "role".
                var customRole = customParams.FirstOrDefault(prop => (prop.Name == "role"));
                if ((CheckProperty(connectionString, "driver", "snowflake")) && customRole != null)
                {
                    connectionString = OverrideProperty(connectionString, customRole.Name, QuoteAttributeValue(customRole.Value));
                }
            }
            return connectionString;
        }

        private static string QuoteAttributeValue(string value)
        {
            if (string.IsNullOrEmpty(value) || value.IndexOfAny(new[] { ';', '{', '}' }) < 0)
            {
                return value;
            }
            // Values containing ';', '{' or '}' are braced, with closing braces doubled: "a;b"
            // becomes "{a;b}" and "x}y;" becomes "{x}}y;}".
            return "{" + value.Replace("}", "}}") + "}";
        }
    }
}
