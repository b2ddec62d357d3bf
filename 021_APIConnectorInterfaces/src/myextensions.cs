/*
 * Extension helpers, most of them for turning a connector's description into XML. EXT_AsXml on a
 * connector is the main path: it parses the change log and gathers cache, quota, API, OAuth and
 * link details. It then assembles a Connector element by calling the other EXT_AsXml overloads for
 * the OAuth parameter, change log sections and their items, tables and each table's parameters.
 * Where an overload returns null, the XElement constructor skips that content, so optional parts
 * simply drop out of the tree. The remaining methods are small string, query-collection, XML-node
 * and date helpers.
 */
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1;
using APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorInterfaces.Tables_and_Data;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Xml;
using System.Xml.Linq;
// ReSharper disable once CheckNamespace

// ReSharper disable once CheckNamespace
namespace APIConnectorInterfaces
{
    public static class MyExtensions
    {
        /// <summary>
        /// The exception and the messages of the types that failed to load.
        /// </summary>
        public static string ReflectionTypeLoadExceptionToString(this System.Reflection.ReflectionTypeLoadException ex)
        {
            // Null entries in LoaderExceptions are skipped; the result is the exception's own text
            // followed by one loader message per line.
            return ex + Environment.NewLine + string.Join(Environment.NewLine, ex.LoaderExceptions.Where(e => e != null).Select(e => e.Message));
        }

        public static bool EXT_AreFst3DigitsSame(this Version v1, Version v2)
        {
            return v1.Build == v2.Build && v1.Major == v2.Major && v1.Minor == v2.Minor;
        }

        /// <summary>
        /// Return a version of the response format suitible for use as a query param.
        /// This is incase of versioned API functions.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public static string EXT_ToQueryParam(this eResponseFormat format)
        {
            // Each listed format maps to a short lowercase token; Raw has its own error, and any
            // other value falls to the generic error.
            switch (format)
            {
                case eResponseFormat.CommaSeparatedFile:
                    return "csv";
                case eResponseFormat.HtmlTable:
                    return "html";
                case eResponseFormat.Json:
                    return "json";
                case eResponseFormat.QvxFile:
                    return "qvx";
                case eResponseFormat.TabSeparatedFile:
                    return "tsv";
                case eResponseFormat.Xml:
                    return "xml";
                case eResponseFormat.Raw:
                    throw new APIConnectorException("Query param version of raw format requested, this is not expected.",
                        typeof(MyExtensions));
                default:
                    throw new APIConnectorException(
                        "Query param version of unsupported format " + format + " requested.",
                        typeof(MyExtensions));
            }
        }

        public static XElement EXT_AsXml(this IAPIConnector conn)
        {
            // Min and Max below throw on an empty sequence, so the change log must parse to at
            // least one section.
            var changes = ChangeLogParser.ParseChangeLog(conn.ChangeLog);
            var firstDate = changes.Select(a => a.Date).Min();
            var lastDate = changes.Select(a => a.Date).Max();

            var changelogs = new List<XElement>();

            foreach (var v in changes)
            {
                changelogs.Add(v.EXT_AsXml());
            }

            // Stays "Not Set" unless the connector implements IRequireACache, in which case it
            // becomes the lowercased text of NeedCache.
            var needs = "Not Set";

            if (conn is IRequireACache)
            {
                needs = ((IRequireACache) conn).NeedCache.ToString().ToLower();
            }

            var iUseNonStandard = conn is IUseNonStandardHTTPCalls;

            var _this = conn as IUsefulLinksForUI;//Can throw null ref, but this should never happen in practice.

            // Docs report only the first link's URL, while terms of use join every URL with
            // commas; both fall back to "Not Set" when empty.
            Func<string> getDocs = () => _this.GetAPIDocs().Any() ? _this.GetAPIDocs().First().Url : "Not Set";
            Func<string> getTermsOfUse = () =>
                _this.GetAPITermsOfUse().Any() ? string.Join(",", _this.GetAPITermsOfUse().Select(a => a.Url)) : "Not Set";

            // The placeholder text is replaced only when the connector provides quota info and its
            // summary is not null.
            var quotaComment = new XElement("APIQuotaInfo", "Experimental - Not set for many.");
            if (conn is IProvideAPIQuotaInfo)
            {
                var _q = (conn as IProvideAPIQuotaInfo).GetAPIQuotaInfo()?.GetSummary();
                if (_q != null)
                    quotaComment.Value = _q;
            }

            // With no OAuth parameter this is null; the ParameterOAuth overload then returns null
            // and no OAuth element is emitted.
            var oauthParam = (ParameterOAuth) conn.GetTableSet().GetAllParameters()
                .FirstOrDefault(a => a is ParameterOAuth);

            // Remains null for connectors without IProvideAPIInfo, so the APIInfo element is
            // omitted from the result.
            var apiInfo = (XElement) null;
            if (conn is IProvideAPIInfo)
            {
                var _a = conn as IProvideAPIInfo;
                apiInfo = new XElement("APIInfo",
                    new XElement("APIVersion", _a.APIVersion),
                    new XElement("SunsetDate", _a.SunsetDate),
                    new XElement("DeprecationDate", _a.DeprecationDate)
                );
            }

            // IsBeta is true for any major version below 1, such as 0.9. RawTableCount counts only
            // tables flagged IsRaw.
            var result = new XElement("Connector",
                new XElement("Name", conn.Name),
                new XElement("ConnectorId", conn.ConnectorId),
                new XElement("Description", conn.Description),
                oauthParam.EXT_AsXml(),
                apiInfo,
                new XElement("PriceBand", conn.GetPriceBand()),
                new XElement("NeedCache", needs),
                new XElement("HelpUrl", conn.HelpUrl),
                new XElement("ConnectorTags", conn.Tags.EXT_Join(",")),
                new XElement("ConnectorVersion", conn.Version),
                new XElement("IsBeta", conn.Version.Major < 1),
                new XElement("IUseNonStandardHTTPCalls", iUseNonStandard),
                new XElement("APIDocs", getDocs()),
                new XElement("RawTableCount",
                    conn.GetTableSet().TablesAndLinkedTables.Count(a => a.IsRaw)),
                new XElement("APITOS", getTermsOfUse()),
                new XElement("FirstChangeLog", firstDate.EXT_ToStringInvariant(CONSTS.FormatStrings.GARVOVEX_DATE_FORMAT_STRING)),
                new XElement("LatestChangeLog", lastDate.EXT_ToStringInvariant(CONSTS.FormatStrings.GARVOVEX_DATE_FORMAT_STRING)),
                new XElement("Changes", changelogs),
                quotaComment,
                new XElement("Tables", conn.GetTableSet().TablesAndLinkedTables.EXT_AsXml())
            );
            return result;
        }

        /// <summary>
        /// OAuth2 tokens report refresh-token details, OAuth1 tokens only their type, and any other
        /// subtype or null yields null.
        /// </summary>
        public static XElement EXT_AsXml(this ParameterOAuth param)
        {
            if (param==null)
                return null;

            if (param is ParameterOAuth2Token)
            {
                var oauth2Token = (ParameterOAuth2Token) param;
                // The validity in days is available only from implementations marked
                // IAlwaysCreatesNewRefreshToken; all others are described as indefinite.
                var expiryOfRefreshToken = oauth2Token.OAuth2Implementation is IAlwaysCreatesNewRefreshToken
                    ? new XElement("ValidityOfRefreshTokenDays",
                        ((IAlwaysCreatesNewRefreshToken) oauth2Token.OAuth2Implementation).ValidityOfRefreshTokenDays)
                    : new XElement("ValidityOfRefreshTokenDays", "Assumed Indefinite");
                return new XElement(
                    "OAuth",
                    new XElement("Type", "OAuth2"),
                    new XElement("IOAuth2ImplementationRefreshToken",
                        oauth2Token.OAuth2Implementation is IOAuth2ImplementationRefreshToken),
                    new XElement("IAlwaysCreatesNewRefreshToken",
                        oauth2Token.OAuth2Implementation is IAlwaysCreatesNewRefreshToken),
                    expiryOfRefreshToken
                );
            }

            if (param is ParameterOAuth1Token)
            {
                return new XElement("OAuth", new XElement("Type", "OAuth1"));
            }

            return null;

        }


        /// <summary>
        /// Lazily yields one element per table; tables whose conversion failed yield null, which
        /// the parent element ignores.
        /// </summary>
        public static IEnumerable<XElement> EXT_AsXml(this IEnumerable<TableDefinition> tbl)
        {
            foreach (var v in tbl)
            {
                yield return v.EXT_AsXml();
            }
        }

        public static XElement EXT_AsXml(this TableDefinition tbl)
        {
            // Ends as "true", "false" or "Not Set" when SupportAsyncRequests has no value.
            string reqAsync = "Not Set";

            if (tbl.SupportAsyncRequests.HasValue)
            {
                reqAsync = tbl.SupportAsyncRequests.Value.ToString().ToLower();
            }

            var notes = tbl.Notes?.Replace(";",
                "."); //We were having issues with the output being a csv and the call getting sewered at a comma thinking it was a new field.  Including the semi-colon in the output is probably abusing the intent of the CSV standard.


            // Any exception while building the element returns null, so a broken table is left out
            // rather than failing the whole connector.
            try
            {
                return new XElement("Table",
                    new XElement("TableName", tbl.Name),
                    new XElement("TableFriendlyName", tbl.FriendlyName),
                    new XElement("IsConnectionCheckTable", tbl.IsConnectionCheckTable),
                    new XElement("IsRaw", tbl.IsRaw),
                    new XElement("RawDataTypes",
                        tbl.IsRaw
                            ? string.Join(",", tbl.RawDataTypes.ToArray())
                            : "NA"),
                    new XElement("TableNotes", notes),
                    new XElement("DontShowInUIList", tbl.DontShowInUIList),
                    new XElement("Tags", string.Join(",", tbl.Tags.ToArray())),
                    new XElement("SupportBatchRequests", tbl.SupportBatchRequests),
                    new XElement("SupportAsyncRequests", reqAsync),
                    new XElement("SpecialTableRequirements",
                        string.Join(",", tbl.SpecialTableRequirements)),
                    new XElement("Parameters", tbl.Parameters.EXT_AsXml()),
                    new XElement("HasSchema", tbl.Schema != null),
                    tbl.Schema == null ? null : tbl.Schema.ToXml()
                );
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static XElement EXT_AsXml(this ChangeLogParser.ChangeLogSection change)
        {
            // Builds a Change element holding the invariant-formatted date, the version and an
            // Updates element with the section's items.
            return new XElement("Change",
                new XElement("Date", change.Date.EXT_ToStringInvariant(CONSTS.FormatStrings.GARVOVEX_DATE_FORMAT_STRING)),
                new XElement("Version", change.Version),
                change.Items.EXT_AsXml()
            );
        }

        public static XElement EXT_AsXml(this List<ChangeLogParser.ChangeLogSection.ChangeLogItem> change)
        {
            var items = new List<XElement>();

            foreach (var v in change)
            {
                // IsBreaking is lowercased to "true" or "false", matching the other boolean text
                // fields.
                items.Add(new XElement("Item",
                    new XElement("Text", v.Text),
                    new XElement("IsBreaking", v.IsBreaking.ToString().ToLower())
                ));
            }

            return new XElement("Updates", items);
        }

        public static IEnumerable<XElement> EXT_AsXml(this IEnumerable<ParameterUsage> parameters)
        {
            // Lazily yields one element per usage, passing that usage's Mandatory flag to the
            // parameter overload.
            foreach (var v in parameters)
            {
                yield return v.Parameter.EXT_AsXml(v.Mandatory);
            }
        }


        public static int ValueAsInt(this XElement element)
        {
            // An empty value throws here; a non-numeric value still throws, from int.Parse.
            if (string.IsNullOrEmpty(element.Value))
                throw new InvalidOperationException("Element must have a value!");
            return int.Parse(element.Value);
        }


        /// <summary>
        /// Dispatches on the runtime type: simple parameters delegate to ParameterSimple.ToXml, and
        /// OAuth1 and OAuth2 tokens use fixed default keys plus their implementation's metadata.
        /// Any other type yields null.
        /// </summary>
        public static XElement EXT_AsXml(this ParameterBase p,
            bool mandatory)
        {
            if (p is ParameterSimple)
            {
                return ParameterSimple.ToXml((ParameterSimple) p, mandatory);
            }

            if (p is ParameterOAuth1Token)
            {
                var oauth1 = (ParameterOAuth1Token) p;
                var md = oauth1.OAuth1Implementation.GetMetaData();

                return new XElement("Parameter",
                    new XElement("ParameterType", nameof(ParameterOAuth1Token)),
                    new XElement("Key", CONSTS.OAUTH1_DEFAULT_PARAM_KEY),
                    new XElement("Label", oauth1.Label),
                    new XElement("Mandatory", mandatory),
                    new XElement("ConsumerKey", md.ConsumerKey),
                    new XElement("RedirectURL", md.RedirectURL));
            }

            if (p is ParameterOAuth2Token)
            {
                var oauth2 = (ParameterOAuth2Token) p;
                var md = oauth2.OAuth2Implementation.GetMetaData();

                return new XElement("Parameter",
                    new XElement("ParameterType", nameof(ParameterOAuth2Token)),
                    new XElement("Key", CONSTS.OAUTH2_DEFAULT_PARAM_KEY),
                    new XElement("Label", oauth2.Label),
                    new XElement("Mandatory", mandatory),
                    new XElement("ClientID", md.ClientID),
                    new XElement("PreventEmbeddingTokenInRequestUrl", md.PreventEmbeddingTokenInRequestUrl),
                    new XElement("RedirectURL", md.RedirectURL),
                    new XElement("UsesRefreshToken", md.UsesRefreshToken));
            }

            return null;
        }

        /// <summary>
        /// Runs either query["value"] or query["Value"]
        /// can be useful if only one match is ok.
        /// </summary>
        /// <param name="queryParam"></param>
        /// <param name="key"></param>
        /// <param name="caseInsensitiveMatch"></param>
        /// <returns></returns>
        public static bool EXT_CaseInsensitiveMatch(this NameValueCollection queryParam, string key,
            string caseInsensitiveMatch)
        {
            // A blank expected value is treated as a caller error, whereas a missing or blank
            // collection value just returns false.
            if (string.IsNullOrWhiteSpace(caseInsensitiveMatch))
                throw new ArgumentException($"{nameof(caseInsensitiveMatch)} must not be empty.");

            var result = queryParam[key];
            if (string.IsNullOrWhiteSpace(result))
                return false;
            // Ignores case, so a stored "Value" matches "value".
            return string.Compare(result, caseInsensitiveMatch, true) == 0;
        }

        /// <summary>
        /// With trim on, " Abc " and "abc" compare equal; two nulls also compare equal.
        /// </summary>
        public static bool EXT_AreSameLetters(this string s1, string s2, bool trim = true)
        {
            if (trim)
            {
                if (!string.IsNullOrEmpty(s1))
                    s1 = s1.Trim();
                if (!string.IsNullOrEmpty(s2))
                    s2 = s2.Trim();
            }

            return string.Compare(s1, s2, StringComparison.OrdinalIgnoreCase) == 0;
        }


        public static string EXT_Join<T>(this IEnumerable<T> parts, string sep = ",")
        {
            return string.Join(sep, parts);
        }

        /// <summary>
        /// NameValueCollection returns the values of a repeated key joined by commas, so each key
        /// gives one entry; a null key would make Add throw.
        /// </summary>
        public static IDictionary<string, string> EXT_ToDictionary(this NameValueCollection coll)
        {
            var result = new Dictionary<string, string>();
            foreach (var name in coll.AllKeys)
            {
                result.Add(name, coll[name]);
            }

            return result;
        }

        /// <summary>
        /// Returns the same dictionary so that calls can be chained; Add throws on a duplicate key.
        /// </summary>
        public static Dictionary<K, V> EXT_AddTo<K, V>(this Dictionary<K, V> dictionary, K key, V value)
        {
            dictionary.Add(key, value);
            return dictionary;
        }

        public static DateTime EXT_ParseInvariant(this string s, string format)
        {
            // The string must match the format exactly, or ParseExact throws a FormatException.
            return DateTime.ParseExact(s, format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Turns a string (which may have gone through ToUpper etc into a more
        /// sensible Title Case.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static string EXT_ToTitleCase(this string s)
        {
            if (s == null)
                return s;

            // Casing follows the current culture of the running thread, so results can differ
            // between machines.
            return CultureInfo.CurrentCulture.TextInfo.ToTitleCase(s);
        }

        public static string EXT_CapLength(this string s, int maxLength, string trailingCharsWhenCapped = "...")
        {
            // The result is exactly maxLength long: "abcdefghij" capped at 8 gives "abcde...".
            // maxLength must not be smaller than the trailer length, or Substring throws.
            if (s.Length > maxLength)
                return s.Substring(0, maxLength - trailingCharsWhenCapped.Length) + trailingCharsWhenCapped;

            return s;
        }

        public static int? EXT_ParseInnerTextAsInt(this XmlNode n)
        {
            // Both a null node and text that does not parse as int give null.
            if (n == null)
                return null;
            var result = -1;
            if (int.TryParse(n.InnerText, out result))
                return result;
            else
                return null;
        }

        public static long? EXT_ParseInnerTextAsLong(this XmlNode n, long? defaultValue = null)
        {
            // Both a null node and unparsable text return defaultValue, which is itself null
            // unless the caller supplies one.
            if (n == null)
                return defaultValue;
            var result = -1L;
            if (long.TryParse(n.InnerText, out result))
                return result;
            else
                return defaultValue;
        }

        /// <summary>
        /// Each part is parsed as long, so values outside long range and non-numeric parts are silently
        /// dropped. For example, "1,x,3" gives [1,3].
        /// </summary>
        public static long[] EXT_FromCSV(this string list)
        {
            // long.TryParse allows surrounding whitespace, so "1, 2" gives [1,2], and an empty
            // string gives an empty array.
            var parts = list.Split(new[] {','});
            var _res = new List<long>();
            foreach (var v in parts)
            {
                if (long.TryParse(v, out var number))
                {
                    _res.Add(number);
                }
            }

            return _res.ToArray();
        }

        /// <summary>
        /// Sometimes, there are multiple names allowed for a field, this returns the first non null match on a parameter.
        /// </summary>
        /// <param name="s"></param>
        /// <param name="keys"></param>
        /// <returns></returns>
        public static string EXT_FirstMatch(this NameValueCollection s, params string[] keys)
        {
            // Keys are tried in the order given, and empty values are skipped as well as missing
            // ones.
            foreach (var v in keys)
            {
                var _res = s[v];
                if (!string.IsNullOrEmpty(_res))
                    return _res;
            }

            return null;
        }


        public static int? EXT_GetInteger(
            this NameValueCollection nvc,
            string key, int min, int max)
        {
            // A missing or empty value and a non-integer value both give null; only an integer
            // outside the bounds throws.
            var param = nvc[key];
            if (string.IsNullOrEmpty(param))
                return null;

            var index = -1;
            if (int.TryParse(param, out index))
            {
                // Both bounds are inclusive: with min 1 and max 10, "10" is returned and "0"
                // throws.
                if (index < min)
                    throw new QwcException($"Parameter {key} must be between {min} and {max}");
                if (index > max)
                    throw new QwcException($"Parameter {key} must be between {min} and {max}");
                return index;
            }
            return null;
        }

        public static string EXT_ToStringInvariant(this DateTime dt, string formatString)
        {
            // Uses the invariant culture, so the output does not depend on the machine's regional
            // settings.
            return dt.ToString(formatString, CultureInfo.InvariantCulture);
        }
    }
}
