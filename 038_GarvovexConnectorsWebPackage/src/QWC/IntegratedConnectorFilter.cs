/*
 * Accepts a connector ID when it matches, ignoring case, one of a per-instance list of IDs, which
 * the constructor can extend with the reference connector ID. The list is an instance field, so
 * adding the reference ID affects only that filter, and each new instance starts from the base
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces;

namespace Garvovex.Connectors.WebPackage.QWC
{
	public class IntegratedConnectorFilter : IConnectorFilter
    {
		#region Constants

		// Please keep names in alphabetical order
		private readonly IList<string> WHITELISTED_CONNECTOR_IDs = new List<string>{
			"AmazonS3Connector",
			"AYLIEN_NewsConnector",
			"AYLIEN_SentimentConnector",
			"BitlyConnector",
			"BoxConnector",
			"DropboxConnector",
			"FacebookFanPagesConnector",
			"FacebookInsightsConnector",
			"FileTransferConnector",
			"GitHubConnector",
			"GoogleAdSenseConnector",
			"GoogleAdWordsConnector",
			"GoogleAnalyticsConnector",
			"GoogleCalendarConnector",
			"GoogleAdManagerConnector",
			"GoogleDriveConnector",
			"GoogleSearchConsoleConnector",
			"JIRAConnector",
			"MailboxIMAPConnector",
			"MailboxPOP3Connector",
			"MailChimpConnectorV2",
			"MSCRMConnector",
			"SMTPConnector",
			"ODataConnector",
			"Office365Connector",
			"OneDriveConnectorV2",
			"Outlook365Connector",
			"SlackConnector",
			"StravaConnector",
			"SugarCRMConnector",
			"SurveyMonkeyConnector",
			"TextAnalyser_MeaningCloudConnector",
			"TextAnalyser_RepustateConnector",
			"TextAnalyser_Sentiment140Connector",
			"TextAnalyser_WatsonConnector",
			"TwitterConnector",
			"YouTubeAnalyticsConnector",
			"YouTubeConnector",
		};

		private static readonly string REFRENCE_CONNECTOR_ID = "ReferenceConnector";

		#endregion

		#region Constructors

		/// <summary>
		/// The guard rejects a base list that already holds the reference ID, so that ID can be
		/// present only when allowReferenceConnector is true.
		/// </summary>
		public IntegratedConnectorFilter(bool allowReferenceConnector)
		{
			if (WHITELISTED_CONNECTOR_IDs.Contains(REFRENCE_CONNECTOR_ID))
			{
				throw new InvalidOperationException(REFRENCE_CONNECTOR_ID + " should not be in WHITELISTED_CONNECTOR_IDs!");
			}

			if (allowReferenceConnector)
			{
				WHITELISTED_CONNECTOR_IDs.Add(REFRENCE_CONNECTOR_ID);
			}
		}

		#endregion
		#region IConnectorFilter Implementation

		public bool Allow(string connectorId)
		{
			// The comparison ignores case, so "twitterconnector" passes just as "TwitterConnector"
			// does; a null or unknown ID matches nothing and returns false.
			return WHITELISTED_CONNECTOR_IDs.Any(id => string.Compare(id, connectorId, ignoreCase: true) == 0);
		}
		#endregion

	}
}
