/*
 * Decides which connector ids may be offered by checking them against a fixed list of allowed ids.
 * Each instance can add one optional id to the list and remove others when it is built. The list
 * is an instance field, so the changes made in one constructor call never affect another filter.
 * After construction the list is only read, through an exact, case-sensitive match in Allow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class DcaasConnectorFilter : IConnectorFilter
    {
        private readonly IList<string> WHITELISTED_CONNECTOR_IDs = new List<string>()
        {
            "AYLIEN_NewsConnectorV2",
            @"AYLIEN_SentimentConnector",
            "AmazonS3Connector",
            "AzureStorageConnector",
            "DropboxConnector",
            "FacebookInsightsConnector",
            "GitHubConnector",
            @"GoogleAdManagerConnector",
            "GoogleAdWordsConnector",
            "GoogleAnalyticsConnector",
            "GoogleCalendarConnector",
            @"GoogleCloudStorageConnector",
            "GoogleDriveConnector",
            "GoogleSearchConsoleConnector",
            "JIRAConnector",
            @"MSCRMConnectorV2",
            "MailChimpConnectorV2",
            @"MailboxIMAPConnector",
            @"MailboxPOP3Connector",
            "ODataConnector",
            "Office365Connector",
            @"OneDriveConnectorV2",
            "Outlook365Connector",
            @"QualtricsConnector",
            @"SMTPConnector",
            "SlackConnectorV2",
            "StravaConnector",
            "SugarCRMConnector",
            "SurveyMonkeyConnector",
            "TextAnalyser_MeaningCloudConnector",
            "TextAnalyser_RepustateConnector",
            "TextAnalyser_Sentiment140Connector",
            "TextAnalyser_WatsonConnector",
            "TwitterConnector",
            "YouTubeAnalyticsConnector",
        };

        /// <summary>
        /// Adding runs before removing, so naming ReferenceConnector in connectorsToRemove cancels
        /// allowReferenceConnector. Ids that are not in the list are ignored by Remove, and a null
        /// array leaves the list as built.
        /// </summary>
        public DcaasConnectorFilter(bool allowReferenceConnector, params string[] connectorsToRemove)
        {
            if (allowReferenceConnector)
            {
                WHITELISTED_CONNECTOR_IDs.Add(@"ReferenceConnector");
            }

            if (connectorsToRemove != null)
            {
                foreach (var c in connectorsToRemove)
                {
                    WHITELISTED_CONNECTOR_IDs.Remove(c);
                }
            }
        }

        public bool Allow(string connectorId)
        {
            // Null or empty ids throw instead of returning false, so callers must screen them out
            // first.
            if (string.IsNullOrEmpty(connectorId))
            {
                throw new ArgumentException("connectorId cannot be null or empty!");
            }

            // The match is exact and case-sensitive, and no File_ ids are listed, so for example
            // Allow("File_DropboxConnector") returns false here.
            return WHITELISTED_CONNECTOR_IDs.Contains(connectorId);
        }
    }
}
