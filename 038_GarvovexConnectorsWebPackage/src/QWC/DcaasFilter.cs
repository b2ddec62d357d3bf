/*
 * Decides which connector IDs may be used by checking them against a per-instance list of IDs. The
 * constructor can add the two reference connector IDs to that list and then remove the IDs the
 * caller names. Allow does an exact, case-sensitive match against the resulting array.
 */
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
	public class DcaasFilter : IConnectorFilter
    {
		#region Fields

		private readonly string[] WHITE_LIST = new string[]
		{
			"GoogleAnalyticsConnector",
			"TwitterConnector",
			"FacebookFanPagesConnector",
			"FacebookInsightsConnector",
			"GoogleAdWordsConnector",
			"JIRAConnector",
			"StravaConnector",
			"SurveyMonkeyConnector",
			"GoogleSearchConsoleConnector",
			"SugarCRMConnector",
			"MailChimpConnectorV2",
			"GoogleCalendarConnector",
			"SlackConnector",
			"MailboxIMAPConnector",
			"MailboxPOP3Connector",
			"SMTPConnector",
			"TextAnalyser_Sentiment140Connector",
			"GitHubConnector",
			"YouTubeConnector",
			"TextAnalyser_WatsonConnector",
			"TextAnalyser_RepustateConnector",
			"AYLIEN_NewsConnector",
			"YouTubeAnalyticsConnector",
			"GoogleAdSenseConnector",
			"BitlyConnector",
			"TextAnalyser_MeaningCloudConnector",
			"AYLIEN_SentimentConnector",
			"DropboxConnector",
			"File_DropboxConnector",
			"Office365Connector",
			"Outlook365Connector",
			"ODataConnector",
			"GoogleAdManagerConnector",
			"AmazonS3Connector",
			"File_AmazonS3Connector",
		};

		#endregion

		#region Constructors

		/// <summary>
		/// Additions happen before removals, so naming "ReferenceConnector" in connectorsToRemove
		/// drops it even when allowReferenceConnector is true; for example (true,
		/// "TwitterConnector") yields the base list without Twitter but with both reference IDs.
		/// </summary>
		public DcaasFilter(bool allowReferenceConnector, params string[] connectorsToRemove)
		{
			if (allowReferenceConnector)
			{
				WHITE_LIST = WHITE_LIST.ToList().Concat(new string[]
				{
					"ReferenceConnector",
					"File_ReferenceConnector",
				}).ToArray();
			}

			// With no removal IDs passed, params supplies an empty array, so this check matters
			// only when a caller passes null explicitly.
			if (connectorsToRemove != null)
			{
				WHITE_LIST = WHITE_LIST.Where(a => !connectorsToRemove.Contains(a)).ToArray();
			}
		}

		#endregion
		#region IConnectorFilter Implementation

		public bool Allow(string connectorId)
        {
            return WHITE_LIST.Contains(connectorId);
        }

        #endregion

    }
}
