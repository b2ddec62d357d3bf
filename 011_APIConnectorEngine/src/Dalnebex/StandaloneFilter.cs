using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces;
using System.Collections.Generic;
using System.Linq;


namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Helper class for correctly disabling OEM SaaS connectors, e.g. mailchimpoutlook.
    /// Parses deployConfig to get the list of ConnectorIDs to disable, and provides easy method to query is a connectorID is disabled.
    /// </summary>
    public class StandaloneFilter : IConnectorFilter
    {
        /// <summary>
        /// Allowing a connector requires an entry in this list; the match uses EXT_AreSameLetters,
        /// the same comparison as the disabled list, so entries and the disabled list must agree on
        /// how IDs are spelled.
        /// </summary>
        internal static readonly List<string> WHITELISTED_CONNECTOR_IDs = new List<string>
            {
                "AmazonS3Connector",
                "AYLIEN_NewsConnectorV2",
                "AYLIEN_SentimentConnector",
                "AzureStorageConnector",
                "BitlyConnectorV2",
                "BoxConnector",
                "DropboxConnector",
                "FacebookInsightsConnector",
                "FileTransferConnector",
                "GitHubConnector",
                "GoogleAdManagerConnector",
                "GoogleAdWordsConnector",
                "GoogleAnalyticsConnector",
                "GoogleCalendarConnector",
                "GoogleDriveConnector",
                "GoogleSearchConsoleConnector",
                "HelperConnector",
                "JIRAConnector",
                "MailboxIMAPConnector",
                "MailboxPOP3Connector",
                "MailChimpConnectorV2",
                "MSCRMConnectorV2",
                "SMTPConnector",
                "ODataConnector",
                "Office365Connector",
                "OneDriveConnectorV2",
                "Outlook365Connector",
                "QualtricsConnector",
                "ReferenceConnector",
                "SlackConnectorV2",
                "StravaConnector",
                "SugarCRMConnector",
                "SurveyMonkeyConnector",
                "TextAnalyser_MeaningCloudConnector",
                "TextAnalyser_RegExConnector",
                "TextAnalyser_RepustateConnector",
                "TextAnalyser_Sentiment140Connector",
                "TextAnalyser_WatsonConnector",
                "TwitterConnector",
                "WebConnector",
                "YouTubeAnalyticsConnector"
            };

        /// <summary>
        /// Null when built with the parameterless constructor; Allow then consults only the
        /// whitelist.
        /// </summary>
        private readonly IList<string> _deployConfigDisabledList;


        /// <summary>
        /// Default/empty implementation with no list of disabled connectors,
        /// providing interface for QV/Repo use.
        /// </summary>
        public StandaloneFilter()
        { }

        /// <summary>
        /// The list is held by reference, so later changes to the caller's list change what Allow
        /// returns.
        /// </summary>
        public StandaloneFilter(IList<string> disableList)
        {
            _deployConfigDisabledList = disableList;
        }

        /// <summary>
        /// The disabled list is checked first, so a connector on both lists is refused. An ID on
        /// neither list is refused too.
        /// </summary>
        public bool Allow(string connectorId)
        {
            // not relevant to release 'StandaloneFilter', but may be useful to implement generically as part of the interface.
            if (_deployConfigDisabledList != null)
            {
                // Every entry in the disabled list has EXT_AreSameLetters called on it, so an
                // entry that is null reaches that extension method as its receiver.
                if (_deployConfigDisabledList.Any(id => id.EXT_AreSameLetters(connectorId)))
                    return false;
            }

            return WHITELISTED_CONNECTOR_IDs.Any(id => id.EXT_AreSameLetters(connectorId));
        }
    }
}
