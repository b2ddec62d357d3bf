/*
 * Central constants and small shared types for the connector library. It holds reserved
 * request-parameter names, settings keys, lists of sensitive parameter and header names, date/time
 * format strings and fixed product strings. It also holds a helper that builds an HTML description
 * with disconnect links from UsefulLink items, and ConnectorCfg, which bundles the services and
 * factory delegates a connector is given. XmlLogEntry turns a log call (level, sender, message,
 * exception, extra info) into one XML element. It pulls web-exception details out of the exception
 * chain, censors values by key, strips characters invalid in XML, and falls back to a minimal
 * element if building the full one throws.
 */
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Sels;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using static System.Environment;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Static holder for shared names and values; the nested classes group parameter names,
    /// settings keys and format strings so they can be referenced as CONSTS.X.Y.
    /// </summary>
    public static class CONSTS
    {
        public const string OtherData_TABLE_NAME = "OtherData";

        public static string ProductUrl => "https://www.garvovex.com/products/data-sources";

        public static string ProductHelpUrl => "https://help.garvovex.com/en-US/connectors/csh/client/Web_Connectors_help|";

        /// <summary>
        /// Builds the description text for an authentication-check table. With no links it returns
        /// only the opening sentence. With exactly one link it appends a single "here" anchor
        /// pointing at that link's Url. With two or more it appends one list item per link, using
        /// Url as the href and Name as the visible text. Every anchor opens in a new tab with
        /// rel='noopener noreferrer'. Example: links A and B give the sentence plus a ul with two
        /// li entries, A then B, in enumeration order.
        /// </summary>
        public static string BUILD_CAN_AUTH_DESCRIPTION_MULTIPLE_REVOKE_URLS(IEnumerable<UsefulLink> revokedAccess)
        {
            string initialString = "Allows you to check that your authentication is OK.";
            if (revokedAccess.Count() > 0)
            {
                if (revokedAccess.Count() == 1)
                {
                    return initialString + $"<br/><br/>You can disconnect the application <a rel='noopener noreferrer' href='{revokedAccess.ToArray()[0].Url}' target='_blank'>here</a>.";
                }
                else
                {
                    initialString += $"<br/><br/>You can disconnect the application using the following links:</br><ul>";
                    foreach (var item in revokedAccess)
                    {
                        initialString += $"<li><a rel='noopener noreferrer' href='{item.Url}' target='_blank'>{item.Name}</a>";
                    }
                    return initialString + "</ul>";
                }
            }
            else
            {
                return initialString;
            }
        }

        public static readonly string REBEX_KEY = "REBEX_LICENSE_KEY_PLACEHOLDER";
        public static readonly string MULTILINE_INPUT_FILE_PREFIX = "@file=";
        /// <summary>
        /// Names of parameters treated as sensitive, mixing literal names with settings-key
        /// constants from WellKnownSettingsKeys and ReservedParameterNames; four of the
        /// stored-token keys below appear here.
        /// </summary>
        public static readonly string[] SENSITIVE_PARAMS = new string[]{
                ReservedParameterNames.loadAccessToken,
                "apikey",
                "appid",
                WellKnownSettingsKeys.OAUTH1_TOKEN_ENCRYPTED,
                WellKnownSettingsKeys.OAUTH1_TOKEN_SECRET_ENCRYPTED,
                WellKnownSettingsKeys.OAUTH2_ENCRYPTED_REFRESH_TOKEN,
                WellKnownSettingsKeys.OAUTH2_ENCRYPTED_ACCESS_TOKEN,
                "password",
                "PasswordEncrypted",
                "access_token",
                "refresh_token",
                "accessKey",
                "secretKeyEncrypted",
                "secretKey",
                "connectionString",
                "token"
            };
        /// <summary>
        /// Fixed mask string whose length does not depend on the value it replaces.
        /// </summary>
        public static readonly string SENSITIVE_PARAM_VALUE_PLACEHOLDER = "XXXXXXXXXXXXXXXX";
        /// <summary>
        /// XmlLogEntry drops any web-exception response header whose name matches an entry here,
        /// compared through EXT_AreSameLetters with its flag set to true, so these headers never
        /// reach the log XML.
        /// </summary>
        public static readonly string[] SENSITIVE_HTTP_HEADERS = new string[]{
                "set-cookie"
            };
        /// <summary>
        /// Strict-Transport-Security value; max-age is in seconds (365 × 86,400 = 31,536,000), and
        /// includeSubDomains extends the policy to every subdomain.
        /// </summary>
        public static readonly string HSTS_HEADER_VALUE = "max-age=31536000; includeSubDomains"; //365days
        public static readonly string EULA_NOT_ACCEPTED = "EULA_NOT_ACCEPTED";
        public static readonly string MULTIPLE_INSTANCES_NOT_PERMITTED = "MULTIPLE_INSTANCES_NOT_PERMITTED";
        public static readonly string ProductName = "Garvovex Web Connectors";
        public static readonly string ProductNameNoSpaces = "GarvovexWebConnectors";
        public static readonly string ConnectorsSubDirectory = "Connectors";
        public static readonly string StartupLogFile = "Startup_Log.txt";
        public static readonly string ServiceStartupLogFile = "Service_Startup_Log.txt";
        public static readonly string AppData = "App_Data";
        public static readonly string MonthYearVersion = "December-2021";

        public static readonly string GARVOVEX_REDIRECT_URL_v2 = "https://connector.garvovex.com/auth/oauth/v2.htm";
        public static readonly string GARVOVEX_REDIRECT_URL_v3 = "https://connector.garvovex.com/auth/oauth/v3.htm";
        public static readonly string SupportLink = "https://www.garvovex.com/services/support";
        public static readonly string SupportLink_Community = "https://community.garvovex.com/t5/b-garvovex-support-knowledge-base/Garvovex+Web+Connectors/pd-p/garvovexWebConnectors";
        public static readonly string RAW_Table_Column_Name = "raw";
        public static readonly int SENSE_PREVIEW_ROW_LIMIT = 50;
        public static readonly string OAUTH1_DEFAULT_PARAM_KEY = "NA - OAuth1";
        public static readonly string OAUTH2_DEFAULT_PARAM_KEY = "NA - OAuth2";
        public static readonly bool AllowMultipleInstances = false;
        public static readonly int MAX_LOGINS = 1000;
        public static readonly string ERROR_POPULATING_DROPDOWN = "Error_populating_dropdown";
        public static readonly string MICROSOFT_AUTH_DESCRIPTION
            = "If you disconnect this table will return false while the other tables will continue to work until your access token is expired.";
        /// <summary>
        /// Parameter names taken from ReservedParameterNames and set apart from ordinary request
        /// parameters; requestStamp is defined in that class but is not in this list.
        /// </summary>
        public static readonly IList<string> RESERVED_PARAMETER_NAMES = new List<string>
        {
            ReservedParameterNames.errorResponseFormat,
            ReservedParameterNames.loadAccessToken,
            ReservedParameterNames.table,
            ReservedParameterNames.connectorID,
            ReservedParameterNames.format,
            ReservedParameterNames.appID,
            ReservedParameterNames.processParamsAsync_OBSOLETE,
            ReservedParameterNames.processParamsParallel,
            ReservedParameterNames.processParamsBatch,
            ReservedParameterNames.processParamsSync,
            ReservedParameterNames.processParamsAuto,
            ReservedParameterNames.rowKey,
            ReservedParameterNames.rowKey1,
            ReservedParameterNames.rowKey2,
            ReservedParameterNames.rowKey3,
            ReservedParameterNames.maxThreadsForParallelRequest,
            ReservedParameterNames.clearcache,
            ReservedParameterNames.clearcache_searchPattern,
            ReservedParameterNames.clearcache_ageInHours,
            ReservedParameterNames.asDownload
        };
        /// <summary>
        /// Response format used when none is chosen.
        /// </summary>
        public static readonly Interfaces.Connector_Interfaces.eResponseFormat DEFAULT_RESPONSE_FORMAT = Interfaces.Connector_Interfaces.eResponseFormat.QvxFile;

        /// <summary>
        /// These three suffixes are static but neither const nor readonly, so any code can reassign
        /// them at run time.
        /// </summary>
        public static string GARVOVEX_TIMESTAMP_FIELD_SUFFIX = "_garvovex_timestamp";
        public static string GARVOVEX_DATE_FIELD_SUFFIX = "_garvovex_date";
        public static string GARVOVEX_TIME_FIELD_SUFFIX = "_garvovex_time";

        public static class CustomSensePropertyTypes
        {
            public static readonly string dalnebexSearchControl = "dalnebexSearchControl";
            /// <summary>
            /// Alias holding the same string as dalnebexSearchControl, so both names resolve to one
            /// property type.
            /// </summary>
            public static readonly string qwcSearchControl = dalnebexSearchControl;
        }

        public static class FormatStrings
        {
            public static readonly string GARVOVEX_DATE_FORMAT_STRING = "dd/MM/yyyy";
            public static readonly string GARVOVEX_TIME_FORMAT_STRING = "HH:mm:ss";
            /// <summary>
            /// Composed at type initialisation from the two fields above, giving "dd/MM/yyyy
            /// HH:mm:ss".
            /// </summary>
            public static readonly string GARVOVEX_DATE_AND_TIME_FORMAT_STRING = $"{GARVOVEX_DATE_FORMAT_STRING} {GARVOVEX_TIME_FORMAT_STRING}";
            /// <summary>
            /// zzz writes a signed hours:minutes offset, such as +01:00.
            /// </summary>
            public static readonly string DATE_TIME_FORMAT_STRING_WITH_TIMEZONE_zzz = "yyyy-MM-ddTHH:mm:sszzz";
            /// <summary>
            /// K writes "Z" for a UTC DateTime, a signed offset for a local one and nothing for an
            /// unspecified kind.
            /// </summary>
            public static readonly string DATE_TIME_FORMAT_STRING_WITH_TIMEZONE_K = "yyyy-MM-ddTHH:mm:ssK";
            /// <summary>
            /// "Z" is not a format specifier here and is copied literally, so the output claims UTC
            /// only if the caller passes a UTC value.
            /// </summary>
            public static readonly string DATE_TIME_FORMAT_STRING_WITH_ZERO_OFFSET = "yyyy-MM-ddTHH:mm:ssZ";
            /// <summary>
            /// FFF drops trailing zeros of the milliseconds, and drops the dot when they are all
            /// zero: 120 ms gives ".12Z", 0 ms gives "Z" right after the seconds.
            /// </summary>
            public static readonly string DATE_TIME_FORMAT_STRING_WITH_MS_AND_ZERO_OFFSET = "yyyy-MM-ddTHH:mm:ss.FFFZ";
            /// <summary>
            /// Same pattern as the 24-hour time string above; both give, for example, 14:05:09.
            /// </summary>
            public static readonly string TIME_24_HOUR = "HH:mm:ss";
            public static readonly string DATE_FORMAT_STRING = "dd-MM-yyyy";
            public static readonly string GOOGLE_DATE_FORMAT = "yyyy-MM-dd";
            public static readonly string DATE_TIME_FORMAT_STRING = "dd-MM-yyyy HH:mm:ss";
            /// <summary>
            /// XmlLogEntry uses this for its Datetime element; with FFF, 05.120 seconds prints as
            /// "05.12" and a whole second prints as "05".
            /// </summary>
            public static readonly string DATE_TIME_FORMAT_STRING_WITH_MS = "dd-MM-yyyy HH:mm:ss.FFF";
            public static readonly string TIME_FORMAT_STRING_WITH_MS = "HH:mm:ss.FFF";

            /// <summary>
            /// Fixed culture, so parsing or formatting with it does not depend on the machine's
            /// regional settings.
            /// </summary>
            public static readonly System.Globalization.CultureInfo CULTURE_EN_US = new System.Globalization.CultureInfo("en-US");

            /// <summary>
            /// The month is written as an abbreviated name, so day and month cannot be swapped on
            /// reading; the name's language follows the culture used when formatting.
            /// </summary>
            public static readonly string UNAMBIGUOUS_DATE_FORMAT_STRING = $"dd MMM yyyy";
            public static readonly string UNAMBIGUOUS_DATE_TIME_FORMAT_STRING = $"{UNAMBIGUOUS_DATE_FORMAT_STRING} HH:mm:ss";
        }

        /// <summary>
        /// Keys under which per-user settings are stored: token metadata, encrypted OAuth1/OAuth2
        /// tokens, and values held during an authorisation flow (the Tmp-named entries, the OAuth2
        /// state and its creation marker, and the PKCE code verifier).
        /// </summary>
        public class WellKnownSettingsKeys
        {
            public static readonly string OAUTH_TOKEN_EXTRA_INFO = "oauthTokenExtraInfo";
            public static readonly string TOKEN_EXPIRES_SETTING_KEY = "tokenExpires";
            public static readonly string INCLUDE_OAUTH_TOKEN_IN_URL = "includeTokensInUrl";

            //settings records for user storage of stuff
            public static readonly string OAUTH1_TOKEN_ENCRYPTED = "tokenEncrypted";
            public static readonly string OAUTH1_TOKEN_SECRET_ENCRYPTED = "tokenSecretEncrypted";
            public static readonly string OAUTH2_ENCRYPTED_ACCESS_TOKEN = "encrypted_access_token";
            public static readonly string OAUTH2_ENCRYPTED_REFRESH_TOKEN = "encrypted_refresh_token";

            public static readonly string OAUTH1_TOKEN_ENCRYPTED_TMP = "oAuth1TokenEncryptedTmp";
            public static readonly string OAUTH1_TOKEN_SECRET_ENCRYPTED_TMP = "oAuth1TokenSecretEncryptedTmp";
            public static readonly string OAUTH2_STATE = "oAuth2StateEncryptedTmp";
            public static readonly string OAUTH2_PKCE_CODE_VERIFIER = "oAuth2EncryptedCodeVerifier";
            public static readonly string OAUTH2_STATE_CREATED = "oAuth2StateCreatedTmp";
        }

        /// <summary>
        /// Request parameter names the framework itself interprets; the field name
        /// maxThreadsForParallelRequest maps to the value "maxThreads", and
        /// processParamsAsync_OBSOLETE maps to "processParamsAsync".
        /// </summary>
        public static class ReservedParameterNames
        {
            public static readonly string appID = "appID";
            public static readonly string requestStamp = "requestStamp";
            public static readonly string processParamsAsync_OBSOLETE = "processParamsAsync";
            public static readonly string processParamsParallel = "processParamsParallel";
            public static readonly string processParamsBatch = "processParamsBatch";
            public static readonly string processParamsSync = "processParamsSync";
            public static readonly string processParamsAuto = "processParamsAuto";
            public static readonly string loadAccessToken = "loadAccessToken";
            public static readonly string connectorID = "connectorID";
            public static readonly string table = "table";
            public static readonly string errorResponseFormat = "errorResponseFormat";
            public static readonly string asDownload = "asDownload";
            public static readonly string maxThreadsForParallelRequest = "maxThreads";
            public static readonly string format = "format";
            public static readonly string rowKey = "rowKey";
            public static readonly string rowKey1 = "rowKey1";
            public static readonly string rowKey2 = "rowKey2";
            public static readonly string rowKey3 = "rowKey3";
            public static readonly string clearcache = "clearcache";
            public static readonly string clearcache_searchPattern = "clearcache_searchPattern";
            public static readonly string clearcache_ageInHours = "clearcache_ageInHours";
        }

        /// <summary>
        /// The setting key "prompt" and its values; "consent" and "select_account" match the
        /// standard OAuth 2.0 / OpenID Connect prompt values.
        /// </summary>
        public static readonly string PromptSettingKey = "prompt";
        public static readonly string NoPrompt = "None";
        public static readonly string ConsentPrompt = "consent";
        public static readonly string SelectAccountPrompt = "select_account";
        /// <summary>
        /// 300 seconds is 5 minutes and 600 seconds is 10 minutes.
        /// </summary>
        public static readonly int SENSIBLE_RETRY_AFTER_SECONDS = 300;
        public static readonly int MAX_RETRY_AFTER_SECONDS = 600;
    }

    /// <summary>
    /// A named link whose fields are readonly, so it cannot be changed after construction;
    /// Description defaults to an empty string.
    /// </summary>
    public class UsefulLink
    {
        public readonly string Name;
        public readonly string Url;
        public readonly string Description;

        public UsefulLink(string name, string url, string desc = "")
        {
            this.Name = name;
            this.Url = url;
            this.Description = desc;
        }

        /// <summary>
        /// Wraps one link in a new list, for callers that take a sequence, such as
        /// BUILD_CAN_AUTH_DESCRIPTION_MULTIPLE_REVOKE_URLS.
        /// </summary>
        public static List<UsefulLink> Single(string name, string url, string desc = "")
        {
            return new List<UsefulLink>() { new UsefulLink(name, url, desc) };
        }
        /// <summary>
        /// Uses the URL as the Name too, so any list built from it shows the raw URL as the link
        /// text.
        /// </summary>
        public static List<UsefulLink> Single(string url)
        {
            return new List<UsefulLink>() { new UsefulLink(url, url, "") };
        }
    }

    /// <summary>
    /// Bag of services handed to a connector. Most per-user or per-scope services come through Func
    /// delegates, so the connector calls the delegate whenever it needs an instance instead of
    /// keeping one. The string argument of the two serialisation factories is passed straight to
    /// whatever delegate was assigned.
    /// </summary>
    public class ConnectorCfg
    {
        public string UserID;

        public IConnectorContext ConnectorContext { get; set; }

        public IConnectorSettings ConnectorSettings { get; set; }
        public FileSystemAccess FileSystemAccess { get; set; }

        public Func<ISettingsStorer> GetUserSpecificSettingsStorer { get; set; }

        public Func<IAPIUsageTracker> GetUserSpecificAPICallLogger { get; set; }

        public Func<ICache> GetUserSpecificCache { get; set; }

        //logging
        public Func<IQwcLogger> GetLogger { get; set; }

        public Func<IInMemoryStore> GetConnectorAndUserScopedInMemoryStore { get; set; }
        public Func<IInMemoryStore> GetConnectorScopedInMemoryStore { get; set; }
        public Func<string, ISerialisationService> GetConnectorAndUserScopedSerializationServiceCreator { get; set; }
        public Func<string, ISerialisationService> GetConnectorScopedSerializationServiceCreator { get; set; }
        public IOAuth2AccessTokenCachingService OAuth2AccessTokenCachingService { get; set; }
        public IEncryptor ParamEncryptor { get; set; }
    }
}

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Builds structured XML log entries; the static elements below are created once, when the type
    /// initialises.
    /// </summary>
    public static class XmlLogEntry
    {
        const string VERSION = "1.0.3";
        const string OUTER_ELEM_NAME = "LogEntry";
        private static readonly System.Xml.Linq.XAttribute attrVersion = new System.Xml.Linq.XAttribute("version", VERSION);
        /// <summary>
        /// LINQ to XML clones an element that already has a parent when it is added elsewhere, so
        /// this shared instance (and attrVersion) can be placed into every entry without being
        /// moved out of the previous one.
        /// </summary>
        private static readonly System.Xml.Linq.XElement engineVersion = new System.Xml.Linq.XElement("Version", Helpers.Injected.EngineVersion.ToString());
        /// <summary>
        /// True when the process is not running in user-interactive mode, as for a service.
        /// </summary>
        private static readonly System.Xml.Linq.XElement serverMode = new System.Xml.Linq.XElement("ServerMode", !Environment.UserInteractive);

        /// <summary>
        /// Builds one LogEntry element. Extra entries are added to the object returned by
        /// additionalInfo.Clone(), or to a new AdditionalInfo when none is given, never to
        /// additionalInfo directly. Exception data and web-exception details are gathered first.
        /// Then every additional-info item becomes a child element, and everything is assembled
        /// under LogEntry with a version attribute. If anything throws along the way, a reduced
        /// element with the error text and the message is returned instead, so the method returns a
        /// value rather than throwing out of these steps.
        /// </summary>
        public static XElement GetXmlVersionOfLog(eLogLevel type, object sender, string msg, Exception excp, string id = null, AdditionalInfo additionalInfo = null)
        {
            AdditionalInfo finalAdditionalInfo = null;

            if (additionalInfo != null)
            {
                finalAdditionalInfo = additionalInfo.Clone();
            }
            else
            {
                finalAdditionalInfo = new AdditionalInfo();
            }
            try
            {
                // Local time, formatted later with an invariant-culture helper so the text does
                // not depend on regional settings.
                DateTime now = DateTime.Now;

                XElement xWebException = null;
                XElement xWebExceptionReponse = null;
                XElement xWebExceptionStatusCode = null;
                XElement xWebExceptionStatusDescription = null;
                XElement xSender = null;
                XElement xWebExceptionHeaders = null;

                // Captures the element variables above and fills them when
                // FindAndParseWebException finds web-exception details in the given exception;
                // otherwise it leaves them null, and the null children are left out of the final
                // element.
                Action<Exception> handlePossibleWebEx = delegate (Exception possibleWebEx)
                {
                    APIConnectorInterfaces.HTTP_and_Authorisation.WebExceptionDetails ourWebEx = APIConnectorInterfaces.HTTP_and_Authorisation.WebExceptionDetails.FindAndParseWebException(possibleWebEx);
                    if (ourWebEx != null)
                    {
                        xWebExceptionStatusCode = new XElement(AdditionalInfo.KEY_WEB_EX_STATUS_CODE, ourWebEx.StatusCode);
                        xWebExceptionStatusDescription = new XElement(AdditionalInfo.KEY_WEB_EX_STATUS_DESC, ourWebEx.StatusDescription);
                        xWebException = new XElement(AdditionalInfo.KEY_WEB_EX_EXCP, Helpers.Xml.CleanInvalidXmlChars(ourWebEx.WebException.ToString()));
                        // The response element is created only for a non-empty body.
                        if (!string.IsNullOrEmpty(ourWebEx.ResponseBody))
                        {
                            xWebExceptionReponse = new XElement(AdditionalInfo.KEY_WEB_EX_RESPONSE, Helpers.Xml.CleanInvalidXmlChars(ourWebEx.ResponseBody));
                        }
                        // Response headers named in SENSITIVE_HTTP_HEADERS are filtered out, and
                        // the HTTPHeaders element is created only if any header remains. Each
                        // header becomes an element named "HTTP_Header_" plus the header name.
                        var allowedHeaders = ourWebEx.Headers.Where(a =>
                        {
                            return !CONSTS.SENSITIVE_HTTP_HEADERS.Any(b => b.EXT_AreSameLetters(a.Key, true));
                        });
                        if (allowedHeaders.Any())
                        {
                            xWebExceptionHeaders = new XElement("HTTPHeaders", allowedHeaders.Select(h => new XElement("HTTP_Header_" + h.Key, Helpers.Xml.CleanInvalidXmlChars(h.Value))).ToArray());
                        }
                    }
                };

                if (excp != null)
                {
                    // Copies each Exception.Data entry into the additional info. String values go
                    // through GetValueOrCensoredValue with their key, so keys it treats as
                    // sensitive are masked. A failure on one entry is swallowed, so the remaining
                    // entries and the log entry itself still go through.
                    if (excp.Data != null)
                    {
                        foreach (object key in excp.Data.Keys)
                        {
                            try
                            {
                                string keyString = key.ToString();
                                object v = excp.Data[key];
                                if (v is string)
                                {
                                    finalAdditionalInfo.Add(keyString, Helpers.StringHelpers.GetValueOrCensoredValue(keyString, v.ToString()), false);
                                }
                                else
                                {
                                    finalAdditionalInfo.Add(keyString, v, false);
                                }
                            }
                            catch (Exception)
                            {

                            }
                        }
                    }

                    // For an APIConnectorException the web exception is looked for from its
                    // InnerException; its Sender and its own AdditionalInfo are also taken in. Any
                    // other exception is searched from itself.
                    if (excp is APIConnectorException)
                    {
                        handlePossibleWebEx(excp.InnerException);
                        APIConnectorException apiEx = excp as APIConnectorException;
                        if (apiEx.Sender != null)
                        {
                            xSender = new XElement(AdditionalInfo.KEY_SENDER, Helpers.Xml.CleanInvalidXmlChars(apiEx.Sender.ToString()));
                        }
                        if (apiEx.AdditionalInfo != null)
                        {
                            finalAdditionalInfo.Add(apiEx.AdditionalInfo);
                        }
                    }
                    else
                    {
                        handlePossibleWebEx(excp);
                    }
                }

                // Three kinds of item are handled. A DictionaryEntry becomes an element named
                // after its key, with the value cleaned, censored by key, and written as "[null]"
                // when null. An XElement is added as is. Anything else becomes an element
                // "Unknown_n". The counter n advances for every item, so it gives the item's
                // position: items [entry, entry, "x"] produce "Unknown_3". A key that is not a
                // valid XML name makes element creation throw, and the entry then comes from the
                // catch blocks below.
                List<XElement> adInfoElems = new List<XElement>();
                int count = 1;
                foreach (object item in finalAdditionalInfo.Items)
                {
                    if (item is DictionaryEntry)
                    {
                        DictionaryEntry keyValuePair = (DictionaryEntry)item;
                        string value = keyValuePair.Value != null ? keyValuePair.Value.ToString() : "[null]";
                        string key = keyValuePair.Key.ToString();
                        value = Helpers.StringHelpers.GetValueOrCensoredValue(key, Helpers.Xml.CleanInvalidXmlChars(value));
                        adInfoElems.Add(new XElement(key, value));
                    }
                    else if (item is XElement)
                    {
                        adInfoElems.Add(item as XElement);
                    }
                    else
                    {
                        string value = item != null ? item.ToString() : "[null]";
                        adInfoElems.Add(new XElement("Unknown_" + count.ToString(), Helpers.Xml.CleanInvalidXmlChars(value)));
                    }
                    ++count;
                }

                // The Id joins the session value with the caller's id, or with "X" when none is
                // given: session "S1" with id "42" gives "S1_42".
                XElement xId = null;
                if (id != null)
                {
                    xId = new XElement("Id", Helpers.Env.Session + "_" + id);
                }
                else
                {
                    xId = new XElement("Id", Helpers.Env.Session + "_X");
                }


                // The XElement constructor ignores null children, so each optional part (sender,
                // web-exception pieces) appears only when it was set above.
                XElement retE = new XElement(OUTER_ELEM_NAME,
                    xId,
                    new XElement("Datetime", Helpers.Xml.CleanInvalidXmlChars(now.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING_WITH_MS))),
                    new XElement("Type", type),
                    new XElement("Sender", sender != null ? Helpers.Xml.CleanInvalidXmlChars(sender.ToString()) : "Null"),
                    xSender,
                    serverMode,
                    engineVersion,
                    xWebExceptionStatusCode,
                    xWebExceptionStatusDescription,
                    xWebException,
                    xWebExceptionReponse,
                    xWebExceptionHeaders,
                    null, //so I can make all the lines below end with a comma (just cleaner diffs)
                    new XElement("Message", Helpers.Xml.CleanInvalidXmlChars(msg)),
                    new XElement("Exception", excp != null ? Helpers.Xml.CleanInvalidXmlChars(excp.ToString()) : "NA"),
                    new XElement("ExceptionMessage", excp != null ? Helpers.Xml.CleanInvalidXmlChars(excp.Message) : "NA"),
                    new XElement("AdditionalInfo", adInfoElems)
                    );

                retE.Add(attrVersion);
                return retE;
            }
            catch (ArgumentException argEx)
            {
                // Fallback for an ArgumentException while building. The Message element sits
                // inside ErrorProcessingException, and an ArgumentException="true" attribute marks
                // which kind of failure occurred.
                XElement retE = new XElement(OUTER_ELEM_NAME, new XElement("ErrorProcessingException", Helpers.Xml.CleanInvalidXmlChars(argEx.ToString()),
                    new XElement("Message", Helpers.Xml.CleanInvalidXmlChars(msg))
                ));
                retE.Add(attrVersion);
                retE.Add(new XAttribute("ArgumentException", "true"));
                return retE;
            }
            catch (Exception ex)
            {
                // Fallback for any other exception; same shape as the ArgumentException fallback,
                // marked with Exception="true".
                XElement retE = new XElement(OUTER_ELEM_NAME, new XElement("ErrorProcessingException", Helpers.Xml.CleanInvalidXmlChars(ex.ToString()),
                    new XElement("Message", Helpers.Xml.CleanInvalidXmlChars(msg))
                ));
                retE.Add(attrVersion);
                retE.Add(new XAttribute("Exception", "true"));
                return retE;
            }
        }
    }
}
