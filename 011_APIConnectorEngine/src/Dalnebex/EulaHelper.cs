/*
 * Decides whether a stored EULA acceptance string is current and supplies the HTML text of the
 * main and beta agreements. Both validity checks go through one parser that trims the string,
 * parses an integer and compares it with the matching latest-version constant. Input that is empty
 * or cannot be parsed counts as not accepted.
 */
using APIConnectorEngine.Properties;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using System;


namespace APIConnectorEngine.Dalnebex
{
    public class EulaHelper
    {
        /// <summary>
        /// A stored version must be at least this value, so raising it invalidates every earlier
        /// acceptance: a stored "1" fails once this is 2.
        /// </summary>
        public static readonly int LatestMainEulaVersion = 2;

        public static readonly int LatestBetaEulaVersion = 1;


        public static bool IsValidMainEula(IQwcLogger logger, string eulaVersionAsString)
        {
            return IsValidVersion(logger, eulaVersionAsString, LatestMainEulaVersion);
        }


        public static bool IsValidBetaEula(IQwcLogger logger, string eulaVersionAsString)
        {
            return IsValidVersion(logger, eulaVersionAsString, LatestBetaEulaVersion);
        }


        private static bool IsValidVersion(IQwcLogger logger, string eulaVersionAsString, int latestEulaVersion)
        {
            try
            {
                if (!string.IsNullOrEmpty(eulaVersionAsString))
                {
                    eulaVersionAsString = eulaVersionAsString.Trim();
                    int eulaVersionAsInt;
                    if (int.TryParse(eulaVersionAsString, out eulaVersionAsInt))
                    {
                        // The comparison is >=, so a newer version such as "3" against 2 still
                        // passes, and " 2 " passes after trimming.
                        return eulaVersionAsInt >= latestEulaVersion;
                    }
                }
            }
            catch (Exception e)
            {
                var netoutMessage = "Could not parse EULA version '" + eulaVersionAsString + "'";
                logger.Warn(nameof(EulaHelper), e, netoutMessage);
            }

            // Reached for null, empty or whitespace-only input, and for non-integer text such as
            // "2.0", which int.TryParse rejects.
            return false;
        }


        public static string GetEulaAsHtml()
        {
            return Resources.Garvovex_Web_Connectors___Addendum_240419;
        }


        public static string GetBetaEulaAsHtml()
        {
            return Resources.Garvovex_Web_Connectors_Beta_EULA;
        }
    }
}
