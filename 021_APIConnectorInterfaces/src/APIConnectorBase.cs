/*
 * Abstract base for API connectors, and Initialise must run first. Initialise stores the host
 * services and context, builds the TableSet and lets the subclass fill it through
 * PopulateTableSet. When API docs exist, it also adds a placeholder OtherData table before every
 * parameter is initialised. OnRequestTable turns requests for that placeholder into a contact
 * message and wraps each real load from onRequestTable in start and finish log entries with its
 * duration. Most other members are overridable defaults returning null or empty, alongside helpers
 * for links, API-call tracking, authentication-check tables, row limits and call throttlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.SynchronisationAndThrottling.Throttling;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces
{
    public abstract class APIConnectorBase :
        IAPIConnector,
        IAPIConnectorMetaData,
        IPriceBand,
        IUsefulLinksForUI,
        IOtherWebResources,
        IAdditionalTableConfig,
        IAddAdditionalScriptBasedFields,
        IGetRequiredPermissions,
        IRequireACache,
        ICanProvideErrorHelp,
        IProvideAPIQuotaInfo,
        IProvideAPIInfo
    {
        /// <summary>
        /// Null until Initialise runs, so every member that reads it depends on Initialise having
        /// been called.
        /// </summary>
        protected TableSet tableSet;
        protected IAPIConnectorServices HostServices { get; private set; }
        public IConnectorContext ConnectorContext { get; private set; }
        protected IEncryptor ParamEncryptor => HostServices.ParamEncryptor;
        protected ISettingsStorer Settings => HostServices.Settings;
        protected IQwcLogger Logger => HostServices.Logger;
        protected IDataHelper DataHelper => HostServices.DataHelper;
        protected ICache Cache => HostServices.Cache;
        protected IInMemoryStore ConnectorScopedInMemoryStore => HostServices.ConnectorWideInMemoryStore;
        protected IInMemoryStore ConnectorAndUserScopedInMemoryStore => HostServices.ConnectorAndUserScopedInMemoryStore;
        /// <summary>
        /// A sentinel compared by reference that marks the placeholder OtherData table added by
        /// Initialise. OnRequestTable uses it to tell that placeholder from a connector's own table
        /// of the same name.
        /// </summary>
        static readonly object OTHERDATA_TABLE_TAG = new object();


        public virtual Version Version => GetType().Assembly.GetName().Version;

        public virtual string ChangeLog => Helpers.Changelogs.GetChangeLog(GetType(), "changelog.txt", true);

        public virtual IEnumerable<string> Tags => Enumerable.Empty<string>();

        /// <summary>
        /// Looks up the display name for ConnectorContext.ConnectorVariant in NameMapping. It
        /// throws NullReferenceException before Initialise, and QwcException when the map is null
        /// or has no entry for that variant.
        /// </summary>
        public string Name
        {
            get
            {
                if (ConnectorContext == null)
                {
                    throw new NullReferenceException("Ensure ConnectorContext is set before calling Name");
                }

                var map = NameMapping;
                if (map == null)
                {
                    throw new QwcException("Connector NameMapping is null for " + ConnectorId);
                }

                if (!map.ContainsKey(ConnectorContext.ConnectorVariant))
                {
                    throw new QwcException($"Connector NameMapping does not contain a value for {ConnectorContext.ConnectorVariant} for {ConnectorId}");
                }

                return map[ConnectorContext.ConnectorVariant];
            }
        }

        public abstract Dictionary<eConnectorVariant, string> NameMapping { get; }

        /// <summary>
        /// When the string starts with "helpid:" in any case, each occurrence of "helpid:" is
        /// replaced, case-insensitively, by the help site base URL, so "HelpId:abc" becomes that
        /// base followed by "abc". Anything else, null included, is returned unchanged.
        /// </summary>
        public static string ConvertHelpIdToURL(string urlOrId)
        {
            if (!string.IsNullOrEmpty(urlOrId) && urlOrId.ToLower().StartsWith("helpid:"))
            {
                var garvovexHelpUrl = "http://help.connectors.example/en-US/connectors/csh/client/Web_Connectors_help|";
                return Regex.Replace(urlOrId, "helpid:", garvovexHelpUrl, RegexOptions.IgnoreCase);
            }

            return urlOrId;
        }

        public virtual string HelpUrl => null;
        public string ConnectorId => GetType().Name;

        /// <summary>
        /// Uses the embedded description.html, trimmed, when it is present. For Standard and
        /// Premium bands the fallback is a help-page link, used only when HelpUrl is set, so the
        /// result can still be null. Other bands always fall back to the community support text.
        /// Any exception yields null.
        /// </summary>
        public virtual string Description
        {
            get
            {
                try
                {
                    var desc = Helpers.Resources.GetEmbeddedResource(GetType().Assembly, "description.html", null);
                    if (desc != null)
                    {
                        // need to remove BOMs
                        desc = desc.Trim();
                    }

                    // if there is no help page html, but the connector is one of the full priced ones...
                    if (GetPriceBand() == ePriceBand.Standard || GetPriceBand() == ePriceBand.Premium)
                    {
                        if (string.IsNullOrEmpty(desc) && !string.IsNullOrEmpty(HelpUrl))
                        {
                            // generate description in html based on the help URL
                            desc =
                                $"You can find out more about this connector on its <a rel='noopener noreferrer' href='{HelpUrl}' target='_blank'>help page here</a>.";
                        }
                    }
                    else
                    {
                        // if there is no help page html, but the connector is one of the free and open source ones...
                        if (string.IsNullOrEmpty(desc))
                        {
                            // generate description in html based on the community support link
                            desc =
                                string.Format(@"If you need assistance with this beta connector, please go to the <a rel='noopener noreferrer' href=""{0}"" target=""_blank"">Garvovex Web Connectors Community Group</a>."
                                    , CONSTS.SupportLink_Community);
                        }
                    }

                    return desc;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        public abstract int Tier { get; }
        public virtual string APIVersion => null;
        public virtual DateTime? DeprecationDate => null;
        public virtual DateTime? SunsetDate => null;

        public virtual bool AutomaticallyAddOtherDataTable() => true;

        public void Initialise(IAPIConnectorServices hostServices, IConnectorContext connectorContext)
        {
            HostServices = hostServices;
            ConnectorContext = connectorContext;
            tableSet = new TableSet(hostServices.Environment.FileSystemAccess, hostServices.ParamEncryptor);
            PopulateTableSet(tableSet);
            // The placeholder is added only when API docs exist, the subclass allows it and no
            // table name contains "otherdata" in any case, so a connector's own OtherData table is
            // left alone.
            if (GetAPIDocs().Any())
            {
                if (AutomaticallyAddOtherDataTable())
                {
                    if (
                        tableSet
                            .TablesAndLinkedTables
                            .Where(
                                a =>
                                    a.Name.ToLower()
                                        .Contains("OtherData".ToLower())).Count() == 0)
                    {
                        // The notes carry GetContactUsMessage, which reads GetAPIDocs; that list
                        // is known to be non-empty here.
                        tableSet.AddTableDefinition("OtherData").SetTaggedObject(OTHERDATA_TABLE_TAG).SetNotes(GetContactUsMessage());
                    }
                }
            }

            // must initialise after adding the extra other data table
            var allParams = tableSet.GetAllParameters();
            // Each parameter receives the host settings and encryptor before its own Initialise
            // call with the file system access.
            foreach (var parameter in allParams)
            {
                parameter.Settings = hostServices.Settings;
                parameter.ParamEncryptor = hostServices.ParamEncryptor;
                parameter.Initialise(hostServices.Environment.FileSystemAccess);
            }
        }

        protected abstract void PopulateTableSet(TableSet ts);
        public virtual TableSet GetTableSet() => tableSet;
        public void OnValidateTable(RequestPackage requestPackage) => tableSet.ValidateParameterCurrentValuesThreadSafe(requestPackage);

        protected abstract void onRequestTable(RequestPackage requestPackage);

        /// <summary>
        /// A request for the tagged placeholder table throws APIConnectorException carrying the
        /// contact message instead of loading data. A connector's own OtherData table lacks the tag
        /// and loads normally.
        /// </summary>
        public void OnRequestTable(RequestPackage requestPackage, AdditionalInfo additionalInfo = null)
        {
            if (requestPackage.TableName.EXT_AreSameLetters("OtherData".ToLower()))
            {
                // there is a table in this connector tagged with OtherData
                if (tableSet.TablesAndLinkedTables.FirstOrDefault(t => (object)t.TaggedObject == OTHERDATA_TABLE_TAG) != null)
                {
                    throw new APIConnectorException(GetContactUsMessage(), this, null);
                }
            }

            // do not change these keys, or alter the payload without checking with the central analytics package
            var additionalInformation = new AdditionalInfo()
                .Add(AdditionalInfo.KEY_REQUEST_ID, requestPackage.RequestId)
                .Add(AdditionalInfo.KEY_CONNECTOR_ID, ConnectorId)
                .Add(AdditionalInfo.KEY_TABLE, requestPackage.TableName)
                .Add(additionalInfo);

            Logger.Info(this, $"Starting table load {ConnectorId}.{requestPackage.TableName}", additionalInformation);
            // The finish entry with the elapsed seconds is written only when onRequestTable
            // returns. An exception from it propagates and no finish entry is logged.
            var sw = Stopwatch.StartNew();
            onRequestTable(requestPackage);
            additionalInformation.Add(AdditionalInfo.KEY_TOTAL_REQUEST_TIME_SECONDS, sw.Elapsed.TotalSeconds);
            Logger.Info(this, $"Finished table load {ConnectorId}.{requestPackage.TableName}", additionalInformation);
        }

        public abstract ePriceBand GetPriceBand();

        protected void TrackAPICall(DateTime start, TrackingInfo trackingInfo)
        {
            HostServices.APICallTracker.TrackAPICall(start, trackingInfo);
        }

        /// <summary>
        /// The start time is taken before the delegate runs, so the tracker sees the call's full
        /// duration. If the delegate throws, nothing is tracked; the generic overload below works
        /// the same way.
        /// </summary>
        protected void TrackAPICall(Action a, TrackingInfo trackingInfo)
        {
            var begin = DateTime.Now;
            a.Invoke();
            HostServices.APICallTracker.TrackAPICall(begin, trackingInfo);
        }

        protected T TrackAPICall<T>(Func<T> a, TrackingInfo trackingInfo)
        {
            var begin = DateTime.Now;
            var r = a();
            HostServices.APICallTracker.TrackAPICall(begin, trackingInfo);
            return r;
        }

        protected string buildLink(string link, string name) => buildLink(link, name, true);

        /// <summary>
        /// Help ids are converted to URLs first. HTML output is an anchor that opens in a new tab,
        /// and text output is "name (url)".
        /// </summary>
        protected string buildLink(string link, string name, bool isHtml)
        {
            var url = ConvertHelpIdToURL(link);
            return isHtml ? $"<a rel='noopener noreferrer' href='{url}' target='_blank'>{name}</a>" : $"{name} ({url})";
        }

        public virtual bool NeedCache => false;

        public virtual object GetCacheUsageDescription()
        {
            return null;
        }

        public virtual string GetRSSFeedForAPI()
        {
            return null;
        }

        public virtual IEnumerable<UsefulLink> GetAPIChangeLog()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetAPIDocs()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetAPIStatusPage()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetDemoApps()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetAPITermsOfUse()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetRevokeAccessUrlList()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual IEnumerable<UsefulLink> GetResources()
        {
            return Enumerable.Empty<UsefulLink>();
        }

        public virtual string[] GetAdditionalFields(string tableName, string columnName, string qualifier)
        {
            return null;
        }

        public virtual IRequiredPermissions GetRequiredPermissions() =>
            new SimpleRequiredPermissionsList(Array.Empty<string>());

        /// <summary>
        /// The subclass hook edits the collection in place. If it throws, a warning is logged and
        /// the collection is returned as it stood, possibly partly changed.
        /// </summary>
        public NameValueCollection GetQueryStringParameters(string tableName)
        {
            var parameters = tableSet.GetQueryStringParameters(tableName);
            try
            {
                TweakQueryStringParameters(tableName, parameters);
            }
            catch (Exception e)
            {
                Logger.Warn(this, e, "There was an error in the call to GetAdditionalParameters with " + tableName, null);
            }

            return parameters;
        }

        public PossibleParameterValue GetMissingCredentialsDropdown()
        {
            try
            {
                // SingleOrDefault throws when more than one table is marked as the connection
                // check table, and the catch below logs that and rethrows. When no table is
                // marked, the message names "CanAuthenticate".
                var loginTable = tableSet.TablesAndLinkedTables.SingleOrDefault(a => a.IsConnectionCheckTable);
                var tableName = loginTable == null ? "CanAuthenticate" : loginTable.Name;

                // Outside Sense, the display text tells the user which table to run. Inside Sense,
                // both value and text are the error constant.
                return new PossibleParameterValue(CONSTS.ERROR_POPULATING_DROPDOWN,
                    ConnectorContext.IsInSense == false
                        ? "Please run the " + tableName + " table first"
                        : CONSTS.ERROR_POPULATING_DROPDOWN);
            }
            catch (Exception e)
            {
                Logger.Warn(this, e, "Failed to create check connection dropdown: " + e.Message, null);
                throw;
            }
        }

        protected virtual void TweakQueryStringParameters(string tableName, NameValueCollection queryParams)
        {
        }

        public AdditionalInfo ParseError(RequestPackage requestPackage, Exception originalException, WebExceptionDetails error)
        {
            return null;
        }

        public virtual APIQuotaInfo GetAPIQuotaInfo()
        {
            return null;
        }

        /// <summary>
        /// Premium and Standard connectors point to the main support link and others to the
        /// community one. "this API" links to the first API doc URL unless that URL is null or
        /// empty.
        /// </summary>
        public string GetContactUsMessage()
        {
            var email = GetPriceBand() == ePriceBand.Premium || GetPriceBand() == ePriceBand.Standard
                ? CONSTS.SupportLink
                : CONSTS.SupportLink_Community;

            var apiDoc = GetAPIDocs()?.First().Url;
            var linkOrText = string.IsNullOrEmpty(apiDoc)
                ? "this API"
                : $"<a rel='noopener noreferrer' href='{apiDoc}' target='_blank'>this API</a>";

            return $"Please contact us at <a rel='noopener noreferrer' href='{email}' target='_blank'>{email}</a> if there is other data available via {linkOrText} which you would like to be able to access.<br /><br />The more information you can provide the more likely it is we will look into adding it.";
        }

        /// <summary>
        /// runner returns null on success or an error message on failure, giving a row of
        /// "true"/"NA" or "false"/message. An exception also yields "false", with the parsed web
        /// exception summary appended when one is found. Exactly one row is written either way.
        /// </summary>
        protected void WriteStandardAuthTable(RequestPackage requestPackage, Func<string> runner)
        {
            using (var table = DataHelper.CreateEmptyDataTable(new[] {"authenticated", "error_message"}))
            {
                try
                {
                    // because we cannot use exceptions all the time - involves parsing of a web exception which is unreliable
                    var errorMsg = runner();
                    table.Rows.Add(errorMsg != null ? new object[] {"false", errorMsg} : new object[] {"true", "NA"});
                }
                catch (Exception e)
                {
                    var message = e.Message;
                    var parsedException = WebExceptionDetails.FindAndParseWebException(e);
                    if (parsedException != null)
                    {
                        message += ", " + parsedException.GetAsSummaryString(", ");
                    }

                    table.Rows.Add(new object[] {"false", message});
                }

                requestPackage.WriteSingle(table);
            }
        }

        /// <summary>
        /// Only a Sense preview in the web interface is capped. A value above
        /// SENSE_PREVIEW_ROW_LIMIT drops to the limit, a smaller one is kept, and null becomes the
        /// limit.
        /// </summary>
        protected int? GetMinIfRunningInSensePreview(eEnvironment env, int? currentValue)
        {
            if (ConnectorContext.IsInSense && env == eEnvironment.WebUserInterface)
            {
                return currentValue != null
                    ? Math.Min(currentValue.Value, CONSTS.SENSE_PREVIEW_ROW_LIMIT)
                    : CONSTS.SENSE_PREVIEW_ROW_LIMIT;
            }

            return currentValue;
        }


        /// <summary>
        /// Throttlers are kept in the connector-scoped in-memory store under secureUniqueLookupKey.
        /// In Sense, a new throttler gets a mutex named from ConnectorId and the key, plus a
        /// connector-scoped serialisation service that stores the last request under the key plus
        /// "_LastRequest". Otherwise the throttler is memory-only.
        /// </summary>
        protected ICallThrottler GetCallThrottler(string secureUniqueLookupKey, int msBetweenReqs)
        {
            CallThrottler throttler = null;
            if (ConnectorContext.IsInSense)
            {
                // create a throttler based on an object stored to disk
                throttler = ConnectorScopedInMemoryStore.Get(secureUniqueLookupKey,
                    () =>
                    {
                        var sharedSerialisationService = HostServices.GetConnectorScopedSerializationServiceCreator("APIThrottling");
                        var mutex = Helpers.Util.GetGloballyAccessibleMutex($"{ConnectorId}-{secureUniqueLookupKey}-mutex");
                        return new CallThrottler(Logger, mutex, msBetweenReqs,
                            sharedSerialisationService, secureUniqueLookupKey + "_LastRequest");
                    });
            }
            else
            {
                // create a throttler that lives in memory and will not be shared
                throttler = ConnectorScopedInMemoryStore.Get(secureUniqueLookupKey,
                    () => new CallThrottler(Logger, msBetweenReqs));
            }

            // The interval is applied on every call, so a throttler already stored under the key
            // takes the interval passed now rather than the one it was created with.
            throttler.SetMinimumMilliSecondsBetweenRequests(msBetweenReqs);
            return throttler;
        }
    }
}
