using System;
using System.Collections.Generic;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorEngine.Dalnebex
{
    /// <summary>
    /// Creates connectors by id from a fixed registry, loading only those the given filter allows.
    /// </summary>
    public class ConnectorFactory
    {
        /// <summary>
        /// Sorted by id, so AllConnectorIds and GetAllConnectors list connectors alphabetically
        /// whatever the order they are added in below.
        /// </summary>
        private static readonly SortedDictionary<string, Func<IAPIConnector>> _connectorCreators;

        private readonly IConnectorFilter _connectorFilter;

        /// <summary>
        /// The other connectors live in assemblies outside this tree; their registrations are
        /// built only with CONNECTORS_OUTSIDE_THIS_TREE.
        /// Add throws on a duplicate key, so a repeated id here would make the type initialiser
        /// fail on first use.
        /// </summary>
        static ConnectorFactory()
        {
            _connectorCreators = new SortedDictionary<string, Func<IAPIConnector>>();
#if CONNECTORS_OUTSIDE_THIS_TREE
            _connectorCreators.Add("AmazonS3Connector", () => new AmazonS3Connector.AmazonS3Connector());
            _connectorCreators.Add("AYLIEN_NewsConnectorV2", () => new AYLIEN_NewsConnectorV2.AYLIEN_NewsConnectorV2());
            _connectorCreators.Add("AYLIEN_SentimentConnector", () => new AYLIEN_SentimentConnector.AYLIEN_SentimentConnector());
            _connectorCreators.Add("AzureStorageConnector", () => new AzureStorageConnector.AzureStorageConnector());
            _connectorCreators.Add("BitlyConnectorV2", () => new BitlyConnectorV2.BitlyConnectorV2());
#endif
            _connectorCreators.Add("DropboxConnector", () => new DropboxConnector.DropboxConnector());
#if CONNECTORS_OUTSIDE_THIS_TREE
            _connectorCreators.Add("FacebookInsightsConnector", () => new FacebookInsightsConnector.FacebookInsightsConnector());
            _connectorCreators.Add("GitHubConnector", () => new GitHubConnector.GitHubConnector());
            _connectorCreators.Add("GoogleAdManagerConnector", () => new GoogleAdManager.GoogleAdManagerConnector());
            _connectorCreators.Add("GoogleAdWordsConnector", () => new Connector.GoogleAdWordsConnector());
            _connectorCreators.Add("GoogleAnalyticsConnector", () => new GoogleAnalyticsConnector.GoogleAnalyticsConnector());
            _connectorCreators.Add("GoogleCalendarConnector", () => new GoogleCalendarConnector.GoogleCalendarConnector());
            _connectorCreators.Add("GoogleCloudStorageConnector", () => new GoogleCloudStorageConnector.GoogleCloudStorageConnector());
#endif
            _connectorCreators.Add("GoogleDriveConnector", () => new GoogleDriveConnector.GoogleDriveConnector());
#if CONNECTORS_OUTSIDE_THIS_TREE
            _connectorCreators.Add("GoogleSearchConsoleConnector", () => new GoogleSearchConsoleConnector.GoogleSearchConsoleConnector());
            _connectorCreators.Add("JIRAConnector", () => new JIRAConnector.JIRAConnector());
            _connectorCreators.Add("MailboxIMAPConnector", () => new MailboxIMAPConnector.MailboxIMAPConnector());
            _connectorCreators.Add("MailboxPOP3Connector", () => new MailboxPOP3Connector.MailboxPOP3Connector());
            _connectorCreators.Add("MailChimpConnectorV2", () => new MailChimpConnectorV2.MailChimpConnectorV2());
            _connectorCreators.Add("MSCRMConnectorV2", () => new MSCRMConnectorV2.MSCRMConnectorV2());
            _connectorCreators.Add("ODataConnector", () => new ODataConnector.ODataConnector());
            _connectorCreators.Add("Office365Connector", () => new Office365Connector.Office365Connector());
            _connectorCreators.Add("OneDriveConnectorV2", () => new OneDriveConnectorV2.OneDriveConnectorV2());
            _connectorCreators.Add("Outlook365Connector", () => new Outlook365Connector.Outlook365Connector());
            _connectorCreators.Add("QualtricsConnector", () => new QualtricsConnector.QualtricsConnector());
            _connectorCreators.Add("ReferenceConnector", () => new ReferenceConnector.ReferenceConnector());
            _connectorCreators.Add("SlackConnectorV2", () => new SlackConnectorV2.SlackConnectorV2());
            _connectorCreators.Add("SMTPConnector", () => new SMTPConnector.SMTPConnector());
            _connectorCreators.Add("StravaConnector", () => new StravaConnector.StravaConnector());
            _connectorCreators.Add("SugarCRMConnector", () => new SugarCRMConnector.SugarCRMConnector());
            _connectorCreators.Add("SurveyMonkeyConnector", () => new SurveyMonkeyConnector.SurveyMonkeyConnector());
            _connectorCreators.Add("TextAnalyser_MeaningCloudConnector", () => new TextAnalyser_MeaningCloudConnector.TextAnalyser_MeaningCloudConnector());
            _connectorCreators.Add("TextAnalyser_RepustateConnector", () => new TextAnalyser_RepustateConnector.TextAnalyser_RepustateConnector());
            _connectorCreators.Add("TextAnalyser_Sentiment140Connector", () => new TextAnalyser_Sentiment140Connector.TextAnalyser_Sentiment140Connector());
            _connectorCreators.Add("TextAnalyser_WatsonConnector", () => new TextAnalyser_WatsonConnector.TextAnalyser_WatsonConnector());
            _connectorCreators.Add("TwitterConnector", () => new TwitterConnector.TwitterConnector());
            _connectorCreators.Add("YouTubeAnalyticsConnector", () => new YouTubeAnalyticsConnector.YouTubeAnalyticsConnector());
            _connectorCreators.Add("BoxConnector", () => new BoxConnector.BoxConnector());
            _connectorCreators.Add("FileTransferConnector", () => new FileTransferConnector.FileTransferConnector());
            _connectorCreators.Add("HelperConnector", () => new HelperConnector.HelperConnector());
            _connectorCreators.Add("TextAnalyser_RegExConnector", () => new TextAnalyser_RegExConnector.TextAnalyser_RegExConnector());
            _connectorCreators.Add("WebConnector", () => new WebConnector.WebConnector());
#endif
        }

        /// <summary>
        /// Lists every registered id, whether or not a given instance's filter allows it.
        /// </summary>
        public static IEnumerable<string> AllConnectorIds => _connectorCreators.Keys;

        public ConnectorFactory(IConnectorFilter filter)
        {
            if(filter == null)
            {
                throw new ArgumentNullException($"{nameof(filter)} cannot be null!");
            }

            _connectorFilter = filter;
        }

        public IAPIConnectorWrapper CreateConnectorWrapper(string connectorId, ConnectorCfg cfg)
        {
            // The filter is checked first, so a denied id and an unknown id produce the same
            // message.
            if (!_connectorFilter.Allow(connectorId))
            {
                throw new QwcException(connectorId + " is not listed as being allowed to be loaded.");
            } // if

            if (!_connectorCreators.ContainsKey(connectorId))
            {
                throw new QwcException(connectorId + " is not listed as being allowed to be loaded.");
            } // if

            return CreateConnectorWrapperInternal(connectorId, cfg);
        } // CreateConnectorWrapper()

        /// <summary>
        /// Partial success: a connector that fails to create or initialise is recorded in errors
        /// under its id and skipped, and the rest are still returned.
        /// </summary>
        public IList<IAPIConnector> GetAllConnectors(ConnectorCfg cfg, out Dictionary<string, Exception> errors)
        {
            var connectors = new List<IAPIConnector>();

            errors = new Dictionary<string, Exception>();

            foreach (var item in _connectorCreators)
            {
                var connectorName = item.Key;

                if (!_connectorFilter.Allow(connectorName))
                {
                    continue;
                } // if

                try
                {
                    // Only the connector is kept; its wrapper is discarded.
                    connectors.Add(CreateConnectorWrapperInternal(connectorName, cfg).Connector);
                }
                catch(Exception e)
                {
                    errors.Add(connectorName, e);
                }
            } // foreach()

            return connectors;
        } // GetAllConnectors()

        /// <summary>
        /// Assumes the id is registered; callers check the filter and the registry before calling.
        /// </summary>
        private IAPIConnectorWrapper CreateConnectorWrapperInternal(string connectorId, ConnectorCfg cfg)
        {
            var connector = _connectorCreators[connectorId]();

            // A connector that does not implement IRequireACache passes null here.
            var services = new APIConnectorServices(connector as IRequireACache, cfg);

            // Initialise runs before the wrapper is built, so a failure here throws and no wrapper
            // is returned.
            connector.Initialise(services, cfg.ConnectorContext);

            return new APIConnectorWrapper(connector, services);
        } // CreateConnectorWrapperInternal()
    }
}
