/*
 * Answers, for a source id and optionally a table name, whether the source or table may be used
 * and whether it counts toward add-data. It does this by consulting two static maps: one of
 * special-case filter objects with their own rules, and one of explicitly listed table names, each
 * tagged with a CustomMetadata marker. Every public method first validates its arguments, then
 * asks the special-case path and then the whitelist path, and returns true if either does. Neither
 * map is changed after type initialization, so results depend only on the arguments, and keys are
 * compared with the dictionaries' default ordinal, case-sensitive comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using APIConnectorInterfaces.Interfaces;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class DcaasSourceFilter : ISourceFilter
    {
        /// <summary>
        /// Sources whose tables are judged by a rule rather than by a list. A source listed here is
        /// allowed as a whole by Allow(sourceId), and each per-table question is handed to its
        /// ISpecialTableFilter. None of these ids is also a key of WHITELISTED_TABLE_NAMES, so a
        /// special-case source is decided entirely by its filter object.
        /// </summary>
        private static readonly Dictionary<string, ISpecialTableFilter> SpecialCases = new Dictionary<string, ISpecialTableFilter>
        {
                { "FacebookInsightsConnector", new FacebookInsightsConnectorTableFilter() },
                { "ReferenceConnector", new ReferenceConnectorTableFilter() },
                { "File_ReferenceConnector", new FileReferenceConnectorTableFilter() }
        };

        /// <summary>
        /// Maps each source id to the only table names it may expose, each with a CustomMetadata
        /// marker; a table missing from its source's inner map is refused. The marker is read only
        /// for add-data questions: None and AddDataBlocked give false, AddData and AddDataMaybe
        /// give true. For example, GoogleAdManagerConnector's Report is allowed but not included,
        /// while ReportViaSavedQuery is included. A source counts toward add-data if any of its
        /// tables does, so GoogleCalendarConnector, whose tables are all None, never does.
        /// DropboxConnector and File_DropboxConnector are separate keys with separate table sets.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, CustomMetadata>> WHITELISTED_TABLE_NAMES = new Dictionary<string, Dictionary<string, CustomMetadata>>()
        {
                {
                    "TwitterConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Search", CustomMetadata.AddData },
                        { "SearchAdvanced", CustomMetadata.None },
                        { "UserSearch", CustomMetadata.AddData },
                        { "Mentions", CustomMetadata.AddData },
                        { "RateLimit", CustomMetadata.None },
                        { "TweetLookup", CustomMetadata.None },
                        { "UserLookup", CustomMetadata.None },
                        { "UserLookupById", CustomMetadata.None },
                        { "RetweetsOfMe", CustomMetadata.None },
                        { "Followers", CustomMetadata.AddData },
                        { "FollowerIds", CustomMetadata.None },
                        { "FriendIds", CustomMetadata.None },
                        { "Following", CustomMetadata.AddData },
                        { "UserTimeline", CustomMetadata.AddData },
                        { "HomeTimeline", CustomMetadata.AddData },
                        { "DirectMessages", CustomMetadata.AddData },
                        { "Favorites", CustomMetadata.None },
                        { "LocationsWithTrends", CustomMetadata.AddData },
                        { "TrendsNearLocation", CustomMetadata.None },
                        { "TrendsForPlace", CustomMetadata.None }
                    }
                },
                {
                    "GoogleAnalyticsConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Accounts", CustomMetadata.None },
                        { "CustomDimensions", CustomMetadata.None },
                        { "CustomMetrics", CustomMetadata.None },
                        { "DataFromQueryURI", CustomMetadata.AddData },
                        { "DataFromQueryURIQueryInfo", CustomMetadata.None },
                        { "DataFromTemplateQuery", CustomMetadata.AddData },
                        { "Goals", CustomMetadata.None },
                        { "GoalsEventDetails", CustomMetadata.None },
                        { "GoalsUrlDestinationDetails", CustomMetadata.None },
                        { "GoalsVisitNumPagesDetails", CustomMetadata.None },
                        { "GoalsVisitTimeOnSiteDetails", CustomMetadata.None },
                        { "MCFData", CustomMetadata.None },
                        { "MCFDataQueryInfo", CustomMetadata.None },
                        { "MetaDataColumns", CustomMetadata.None },
                        { "RealtimeData", CustomMetadata.None },
                        { "Segments", CustomMetadata.None },
                        { "WebProperties", CustomMetadata.AddData },
                        { "WebProfiles", CustomMetadata.AddData }
                    }
                },
                {
                    "GoogleAdWordsConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "AdHocReportFromAWQL", CustomMetadata.AddData },
                        { "Customers", CustomMetadata.None },
                        { "ManagedCustomers", CustomMetadata.None }
                    }
                },
                {
                    "YouTubeAnalyticsConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "MyChannel", CustomMetadata.None },
                        { "Report", CustomMetadata.None }
                    }
                },
                {
                    "SugarCRMConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Accounts", CustomMetadata.AddData },
                        { "Calls", CustomMetadata.AddData },
                        { "Contacts", CustomMetadata.AddData },
                        { "CustomModule", CustomMetadata.None },
                        { "Forecasts", CustomMetadata.AddData },
                        { "Leads", CustomMetadata.AddData },
                        { "Meetings", CustomMetadata.AddData },
                        { "Notes", CustomMetadata.AddData },
                        { "Opportunities", CustomMetadata.AddData },
                        { "Products", CustomMetadata.AddData },
                        { "Reports", CustomMetadata.AddData },
                        { "Tasks", CustomMetadata.AddData }
                    }
                },
                {
                    "SurveyMonkeyConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "GetCollectorList", CustomMetadata.None },
                        { "GetRespondentList", CustomMetadata.None },
                        { "GetResponses", CustomMetadata.AddData },
                        { "GetSurveyList", CustomMetadata.AddData },
                        { "GetUserDetails", CustomMetadata.None }
                    }
                },
                {
                    "MailChimpConnectorV2",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "CampaignClickReport", CustomMetadata.AddData },
                        { "CampaignEmailActivityReport", CustomMetadata.AddData },
                        { "CampaignReport", CustomMetadata.AddData },
                        { "Campaigns", CustomMetadata.AddData },
                        { "CampaignTimeSeriesReport", CustomMetadata.AddData },
                        { "List", CustomMetadata.AddData },
                        { "ListGrowthHistory", CustomMetadata.AddData },
                        { "Lists", CustomMetadata.AddData },
                        { "ListSegments", CustomMetadata.AddData },
                        { "MemberInfo", CustomMetadata.None },
                        { "UserInfo", CustomMetadata.None }
                    }
                },
                {
                    "SlackConnectorV2",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "AllUsers", CustomMetadata.AddData },
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Channels", CustomMetadata.AddData },
                        { "Members", CustomMetadata.None },
                        { "Messages", CustomMetadata.None },
                        { "Profile", CustomMetadata.AddData },
                        { "Reactions", CustomMetadata.AddData },
                        { "UsersConversations", CustomMetadata.AddData }
                    }
                },
                {
                    "TextAnalyser_Sentiment140Connector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Sentiment", CustomMetadata.None }
                    }
                },
                {
                    "TextAnalyser_RepustateConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Categorise", CustomMetadata.None },
                        { "DetectLanguage", CustomMetadata.None },
                        { "Entities", CustomMetadata.None },
                        { "PartsOfSpeech", CustomMetadata.None },
                        { "Sentiment", CustomMetadata.None },
                        { "SentimentByTopic", CustomMetadata.None },
                        { "SentimentChunked", CustomMetadata.None },
                        { "Themes", CustomMetadata.None },
                        { "Usage", CustomMetadata.None }
                    }
                },
                {
                    "MailboxIMAPConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Folders", CustomMetadata.AddData },
                        { "MessageAttachments", CustomMetadata.None },
                        { "MessageHeaders", CustomMetadata.None },
                        { "MessagesInFolder", CustomMetadata.AddData }
                    }
                },
                {
                    "MailboxPOP3Connector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "MessageAttachments", CustomMetadata.None },
                        { "Messages", CustomMetadata.AddData }
                    }
                },
                {
                    "TextAnalyser_MeaningCloudConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "SentimentOverall", CustomMetadata.None },
                        { "SentimentBySentence", CustomMetadata.None },
                        { "SentimentByEntity", CustomMetadata.None },
                        { "SentimentByConcept", CustomMetadata.None }
                    }
                },
                {
                    "AYLIEN_NewsConnectorV2",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Coverage", CustomMetadata.None },
                        { "RelatedSearch", CustomMetadata.None },
                        { "Search", CustomMetadata.AddData },
                        { "Story", CustomMetadata.None },
                        { "TimeSeries", CustomMetadata.None },
                        { "Trends", CustomMetadata.None }
                    }
                },
                {
                    "AYLIEN_SentimentConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Sentiment", CustomMetadata.None },
                        { "SummarizeText", CustomMetadata.None },
                        { "SummarizeUrl", CustomMetadata.None }
                    }
                },
                {
                    "GitHubConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "Branches", CustomMetadata.AddData },
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Commits", CustomMetadata.AddData },
                        { "FileChanges", CustomMetadata.None },
                        { "Issues", CustomMetadata.AddData },
                        { "ListTags", CustomMetadata.AddData },
                        { "OrganisationRepositories", CustomMetadata.AddData },
                        { "PullRequests", CustomMetadata.AddData },
                        { "PullRequestsComments", CustomMetadata.None },
                        { "PullRequestsCommits", CustomMetadata.None },
                        { "PullRequestsFiles", CustomMetadata.None },
                        { "PullRequestsReviews", CustomMetadata.None },
                        { "RateLimit", CustomMetadata.None },
                        { "Releases", CustomMetadata.AddData },
                        { "RepositoryComments", CustomMetadata.AddData },
                        { "RequestedUserReview", CustomMetadata.None },
                        { "SingleCommitStats", CustomMetadata.None },
                        { "UserRepositories", CustomMetadata.AddData },
                        { "Statuses", CustomMetadata.AddData },
                        { "StatusHistory", CustomMetadata.AddData }
                    }
                },
                {
                    "GoogleSearchConsoleConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "SearchAnalyticsQuery", CustomMetadata.AddData },
                        { "Site", CustomMetadata.None },
                        { "ListSites", CustomMetadata.None }
                    }
                },
                {
                    "GoogleCalendarConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "CalendarList", CustomMetadata.None },
                        { "EventAttendees", CustomMetadata.None },
                        { "Events", CustomMetadata.None }
                    }
                },
                {
                    "StravaConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Stats", CustomMetadata.AddData },
                        { "Activities", CustomMetadata.AddData },
                        { "Athlete", CustomMetadata.AddData },
                        { "KOMs", CustomMetadata.AddData },
                        { "ListClubs", CustomMetadata.AddData },
                        { "ClubActivities", CustomMetadata.None },
                        { "ClubMembers", CustomMetadata.None },
                        { "Gear", CustomMetadata.None },
                        { "ListRoutes", CustomMetadata.AddData },
                        { "RouteSegments", CustomMetadata.None },
                        { "ListStarredSegments", CustomMetadata.AddData },
                        { "GetSegment", CustomMetadata.None },
                        { "SegmentEfforts", CustomMetadata.None }
                    }
                },
                {
                    "JIRAConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Comments", CustomMetadata.None },
                        { "Fields", CustomMetadata.None },
                        { "History", CustomMetadata.None },
                        { "Issues", CustomMetadata.AddData },
                        { "Projects", CustomMetadata.AddData },
                        { "Worklog", CustomMetadata.None }
                    }
                },
                {
                    "TextAnalyser_WatsonConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Categories", CustomMetadata.None },
                        { "Concepts", CustomMetadata.None },
                        { "Emotions", CustomMetadata.None },
                        { "Entities", CustomMetadata.None },
                        { "Keywords", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "SemanticRoles", CustomMetadata.None },
                        { "Sentiment", CustomMetadata.None }
                    }
                },
                {
                    "DropboxConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "AccountInfo", CustomMetadata.None },
                        { "CanAuthenticate", CustomMetadata.None },
                        { "List", CustomMetadata.AddData },
                        { "ListSharedLinks", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "Revisions", CustomMetadata.None },
                        { "Search", CustomMetadata.None },
                        { "SearchV2", CustomMetadata.AddData },
                        { "Usage", CustomMetadata.None }
                    }
                },
                {
                    "File_DropboxConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "List", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "GetRawFileAsBinary", CustomMetadata.None },
                        { "Store", CustomMetadata.None }
                    }
                },
                {
                    "SMTPConnector",
                    new Dictionary<string, CustomMetadata>
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "SendEmail", CustomMetadata.None }
                    }
                },
                {
                    "Office365Connector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticateMetadata", CustomMetadata.None },
                        { "SubSites", CustomMetadata.None },
                        { "Lists", CustomMetadata.None },
                        { "SiteUsers", CustomMetadata.None },
                        { "Groups", CustomMetadata.None },
                        { "UsersInGroup", CustomMetadata.None },
                        { "UserFromId", CustomMetadata.None },
                        { "ListItemsFromID", CustomMetadata.None },
                        { "GetDataFeed", CustomMetadata.None },
                        { "ListFolders", CustomMetadata.None },
                        { "ListFiles", CustomMetadata.None },
                        { "GetFile", CustomMetadata.None }
                    }
                },
                {
                    "File_Office365Connector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticateWsp", CustomMetadata.None },
                        { "WspDownloadFile", CustomMetadata.None },
                        { "WspListFoldersAndFiles", CustomMetadata.None },
                        { "WspFileMetadata", CustomMetadata.None },
                        { "WspStore", CustomMetadata.None }
                    }
                },
                {
                    "GoogleAdManagerConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Networks", CustomMetadata.None },
                        { "Report", CustomMetadata.AddDataBlocked },
                        { "SavedQueries", CustomMetadata.None },
                        { "ReportViaSavedQuery", CustomMetadata.AddDataMaybe }
                    }
                },
                {
                    "ODataConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "ListResources", CustomMetadata.None },
                        { "GetData", CustomMetadata.None },
                        { "JsonV4ListResources", CustomMetadata.None },
                        { "JsonV4GetData", CustomMetadata.None },
                        { "JsonV4GetDataCollection", CustomMetadata.None }
                    }
                },
                {
                    "Outlook365Connector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "MyProfile", CustomMetadata.None },
                        { "MailFolders", CustomMetadata.AddData },
                        { "Mail", CustomMetadata.AddData },
                        { "Attachments", CustomMetadata.None },
                        { "GetAttachmentAsBinary", CustomMetadata.None },
                        { "AllEvents", CustomMetadata.None },
                        { "Calendars", CustomMetadata.None },
                        { "Contacts", CustomMetadata.None },
                        { "EventsForCalendar", CustomMetadata.None },
                        { "Users", CustomMetadata.None }
                    }
                },
                {
                    "AmazonS3Connector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticateMetadata", CustomMetadata.None },
                        { "ListBuckets", CustomMetadata.None },
                        { "List", CustomMetadata.None },
                        { "ListObjects", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "InProgressUploads", CustomMetadata.None }
                    }
                },
                {
                    "File_AmazonS3Connector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticateWsp", CustomMetadata.None },
                        { "GetRawObject", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "WspList", CustomMetadata.None },
                        { "Store", CustomMetadata.None }
                    }
                },
                {
                    "GoogleDriveConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "GetSheetInformation", CustomMetadata.None },
                        { "GetSheetValues", CustomMetadata.None },
                        { "GetWorksheetV2", CustomMetadata.None },
                        { "ListFilePermissions", CustomMetadata.None },
                        { "ListFileRevisions", CustomMetadata.None },
                        { "ListFiles", CustomMetadata.AddData },
                        { "ListSharedDrives", CustomMetadata.None },
                        { "ListSpreadsheets", CustomMetadata.None },
                        { "ListWorksheets", CustomMetadata.None }
                    }
                },
                {
                    "File_GoogleDriveConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "WspDownload", CustomMetadata.None },
                        { "WspListFoldersAndFiles", CustomMetadata.None },
                        { "WspFileMetadata", CustomMetadata.None },
                        { "WspStore", CustomMetadata.None }
                    }
                },
                {
                    "AzureStorageConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "ListBlobs", CustomMetadata.None },
                        { "GetBlobProperties", CustomMetadata.None }
                    }
                },
                {
                    "File_AzureStorageConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "ListBlobsWsp", CustomMetadata.None },
                        { "GetBlobProperties", CustomMetadata.None },
                        { "GetRawBlob", CustomMetadata.None },
                        { "Store", CustomMetadata.None }
                    }
                },
                {
                    "MSCRMConnectorV2",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "ListEntities", CustomMetadata.None },
                        { "FetchXML", CustomMetadata.AddData }
                    }
                },
                {
                    "OneDriveConnectorV2",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Drives", CustomMetadata.None },
                        { "Items", CustomMetadata.None },
                        { "Item", CustomMetadata.None },
                        { "SearchFiles", CustomMetadata.AddData },
                        { "RecentFiles", CustomMetadata.None },
                        { "FilesSharedWithMe", CustomMetadata.None }
                    }
                },
                {
                    "File_OneDriveConnectorV2",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Items", CustomMetadata.None },
                        { "Item", CustomMetadata.None },
                        { "GetRawFileAsBinary", CustomMetadata.None }
                    }
                },
                {
                    "QualtricsConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Surveys", CustomMetadata.None },
                        { "Questions", CustomMetadata.None },
                        { "Responses", CustomMetadata.AddDataMaybe }
                    }
                },
                {
                    "GoogleCloudStorageConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "ListObjects", CustomMetadata.AddData },
                        { "Metadata", CustomMetadata.AddData }
                    }
                },
                {
                    "File_GoogleCloudStorageConnector",
                    new Dictionary<string, CustomMetadata>()
                    {
                        { "CanAuthenticate", CustomMetadata.None },
                        { "Metadata", CustomMetadata.None },
                        { "GetRawObject", CustomMetadata.None },
                        { "WspList", CustomMetadata.None },
                        { "Store", CustomMetadata.None }
                    }
                }
        };

        /// <summary>
        /// Allows a source when either map has it as a key, and returns false rather than throwing
        /// for any other non-empty id. For example, TwitterConnector passes through the whitelist
        /// and FacebookInsightsConnector through the special cases. No table list is consulted
        /// here.
        /// </summary>
        public bool Allow(string sourceId)
        {
            // Validation comes first so that a null id never reaches ContainsKey, which would
            // throw ArgumentNullException instead of the ArgumentException that callers get from
            // CheckArgs.
            CheckArgs(sourceId);

            return SpecialCases.ContainsKey(sourceId) || WHITELISTED_TABLE_NAMES.ContainsKey(sourceId);
        }

        /// <summary>
        /// A table is allowed when the source's special-case filter accepts it or the source's
        /// whitelist entry lists it. Traced: ("FacebookInsightsConnector", "page_views") passes the
        /// special case, because that filter excludes only two names. ("TwitterConnector",
        /// "Search") finds no special case and then passes the whitelist. ("TwitterConnector",
        /// "search") is refused, because the inner lookup is case-sensitive.
        /// </summary>
        public bool Allow(string sourceId, string tableName)
        {
            // Both arguments are checked before any lookup, so an empty table name throws even for
            // a source that would be refused anyway.
            CheckArgs(sourceId, tableName);

            // The special-case test runs first and short-circuits. Because the two maps share no
            // keys, at most one side can return true, and the order only decides which lookup
            // runs.
            return AllowSpecialCaseTable(sourceId, tableName) || AllowTable(sourceId, tableName);
        }

        private bool AllowSpecialCaseTable(string sourceId, string tableName)
        {
            // The ContainsKey guard must stay ahead of the indexer, which throws
            // KeyNotFoundException for an absent key. The && operator makes sure the indexer and
            // the filter call run only after the guard succeeds.
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].Allow(tableName);
        }

        private bool AllowTable(string sourceId, string tableName)
        {
            // Both levels must match: the source must be an outer key and the table an inner key
            // of that source. Connection-check names differ per source: Office365Connector and
            // AmazonS3Connector list CanAuthenticateMetadata, and their File_ entries list
            // CanAuthenticateWsp, so a plain CanAuthenticate is refused for those four sources.
            return WHITELISTED_TABLE_NAMES.ContainsKey(sourceId)
                   && WHITELISTED_TABLE_NAMES[sourceId].ContainsKey(tableName);
        }

        /// <summary>
        /// Reports whether a source as a whole counts toward add-data. It does when its
        /// special-case filter says so, or when at least one of its whitelisted tables carries a
        /// true marker. Traced: TwitterConnector has Search marked AddData, so true; SMTPConnector
        /// has only None entries, so false; File_ReferenceConnector's filter answers false and it
        /// has no whitelist entry, so false; an unknown id also gives false.
        /// </summary>
        public bool IncludeInAddData(string sourceId)
        {
            // The guard is the same as in Allow. An unknown but non-empty id is not an error here
            // and simply yields false.
            CheckArgs(sourceId);

            // For the three special-case sources the whitelist side always yields false, since
            // they are not whitelist keys, so their answer comes only from their filter.
            return SpecialCaseIncludeSourceInAddData(sourceId) || IncludeSourceInAddData(sourceId);
        }

        private bool SpecialCaseIncludeSourceInAddData(string sourceId)
        {
            // Calls the filter's parameterless IncludeInAddData. That gives true for
            // FacebookInsightsConnector and ReferenceConnector and false for
            // File_ReferenceConnector.
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].IncludeInAddData();
        }

        /// <summary>
        /// Scans the markers of the source's inner map and stops at the first one whose
        /// IncludeInAddData is true. A source with no such table, like YouTubeAnalyticsConnector,
        /// gives false.
        /// </summary>
        private bool IncludeSourceInAddData(string sourceId)
        {
            // The explicit ContainsKey check keeps the indexer below from throwing for sources
            // that are not on the whitelist.
            if (WHITELISTED_TABLE_NAMES.ContainsKey(sourceId))
            {
                // Any() also treats AddDataMaybe as inclusion. QualtricsConnector counts only
                // because of Responses. GoogleAdManagerConnector counts only because of
                // ReportViaSavedQuery, since its Report is AddDataBlocked and its other tables are
                // None.
                return WHITELISTED_TABLE_NAMES[sourceId].Values.Any(v => v.IncludeInAddData);
            }
            else
            {
                // Sources without a whitelist entry, including the special-case ones, end here
                // with false.
                return false;
            }
        }

        /// <summary>
        /// Per-table add-data answer: the special-case filter's table rule, or else the marker
        /// stored for that table. The result is computed without calling Allow, so a caller that
        /// needs both answers must ask for both. For example, ("ReferenceConnector", "OtherData")
        /// is refused by Allow, and returns false here only because that name is not in the
        /// filter's included list.
        /// </summary>
        public bool IncludeInAddData(string sourceId, string tableName)
        {
            // Same two-argument guard as Allow(sourceId, tableName): sourceId is checked first,
            // then tableName.
            CheckArgs(sourceId, tableName);

            // Traced: ("FacebookInsightsConnector", "page_impressions") is true from the prefix
            // rule. ("GoogleAnalyticsConnector", "WebProfiles") finds no special case, then finds
            // AddData and returns true. ("GoogleAnalyticsConnector", "Goals") finds None and
            // returns false.
            return SpecialCaseIncludeTableInAddData(sourceId, tableName) || IncludeTableInAddData(sourceId, tableName);
        }

        private bool SpecialCaseIncludeTableInAddData(string sourceId, string tableName)
        {
            // Guarded like AllowSpecialCaseTable. The filter receives the table name unchanged, so
            // for FacebookInsightsConnector the exact case of the page_ prefix decides the result.
            return SpecialCases.ContainsKey(sourceId) && SpecialCases[sourceId].IncludeInAddData(tableName);
        }

        private bool IncludeTableInAddData(string sourceId, string tableName)
        {
            // The three conditions are chained with && so that each indexer runs only after its
            // key has been confirmed. A table absent from the inner map therefore yields false
            // rather than KeyNotFoundException.
            return WHITELISTED_TABLE_NAMES.ContainsKey(sourceId)
                   && WHITELISTED_TABLE_NAMES[sourceId].ContainsKey(tableName)
                   && WHITELISTED_TABLE_NAMES[sourceId][tableName].IncludeInAddData;
        }

        private static void CheckArgs(string sourceId)
        {
            // Rejects null and the empty string but accepts whitespace-only ids, which then just
            // fail every lookup.
            if (string.IsNullOrEmpty(sourceId))
            {
                throw new ArgumentException("sourceId cannot be null or empty!");
            }
        }

        private static void CheckArgs(string sourceId, string tableName)
        {
            // The source is checked first, so when both arguments are empty the exception names
            // sourceId.
            CheckArgs(sourceId);

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentException("tableName cannot be null or empty!");
            }
        }
    }
}
