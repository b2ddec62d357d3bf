/*
 * HttpRecording captures one HTTP exchange. The constructor copies the method, URL and headers
 * from the incoming request, WithResponse later adds the status, response headers and total time,
 * and AddCustomValue attaches extra keyed lines. AsFormattedLinesForFile turns all of this into
 * text sections whose keys are right-aligned to a common width, followed by a separator block.
 * DuplicateResponseFrom lets one recording reuse another's response and custom values.
 * ServerGlobalParameters, split across partial declarations, holds default thread-pool settings
 * and recording options, which map a category to a file path through a cached template
 * substitution.
 */
namespace SelneTro.Common.Communication.Server
{
    #region Types

    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using JetBrains.Annotations;
    using SelneTro.ExtendedFramework.Extensions;

    #endregion Types

    public class HttpRecording : IHttpRecording
    {
        #region Constants (Static)

        public const string BODY_IS_BYTES = "<bytes>";
        /// <summary>
        /// Has no '|' separator, so AsFormattedLinesForFile lists its values under the "Other"
        /// section.
        /// </summary>
        public const string CUSTOM_VALUE_RECORD_INFO = "Record Info";
        /// <summary>
        /// Keys with '|' are split at the first '|' into a section name and a row name. For
        /// example, "REST|Id" appears as row "Id" under a "REST" section.
        /// </summary>
        public const string CUSTOM_VALUE_REST_ID = "REST|Id";
        public const string CUSTOM_VALUE_REST_URI_TEMPLATE = "REST|URI Template";
        public const string CUSTOM_VALUE_REST_METHOD_FULL_NAME = "REST|Method Full Name";
        public const string CUSTOM_VALUE_REST_REQUEST_BODY_IS_FILE = "REST|Request Body Is File";
        public const string CUSTOM_VALUE_REST_RESPONSE_BODY_IS_FILE = "REST|Response Body Is File";
        public const string CUSTOM_VALUE_REST_IS_PUBLIC = "REST|Is Public";
        /// <summary>
        /// Written by DuplicateResponseFrom with the Id of the request whose response was reused.
        /// Its "General" prefix merges the row into the built-in General section of the formatted
        /// output.
        /// </summary>
        public const string CUSTOM_VALUE_GENERAL_RESPONSE_DUPLICATED_FROM = "General|Response duplicated from";

        #endregion Constants (Static)

        #region Constructors (2)

        /// <summary>
        /// Only the request side is filled here. The response stays empty until WithResponse runs,
        /// and CustomValues starts empty.
        /// </summary>
        internal HttpRecording(IHttpListenerRequestWrapper httpRequest)
        {
            this.Request = new HttpRequestRecording(httpRequest.RequestID)
            {
                Method = httpRequest.HttpMethod,
                Url = httpRequest.Url,
                Headers = httpRequest.Headers
            };

            this.Response = new HttpResponseRecording();

            this.CustomValues = new Dictionary<string, List<string>>();
        }

        #endregion Constructors

        #region Properties (7)

        public HttpRequestRecording Request { get; }

        /// <summary>
        /// The setter is private because DuplicateResponseFrom can replace the whole response
        /// object with another recording's instance.
        /// </summary>
        public HttpResponseRecording Response { get; private set; }

        public string ServerName { get; set; }

        public string Category { get; set; }

        public TimeSpan TotalTime { get; set; }

        public Exception Exception { get; set; }

        public IDictionary<string, List<string>> CustomValues { get; private set; }

        #endregion Properties

        #region Methods (3) 

        /// <summary>
        /// Creates the list for a key on first use and appends on later calls, so one key can carry
        /// several values, each printed on its own line. The value is stored as its ToString text,
        /// so it must not be null.
        /// </summary>
        public void AddCustomValue(string key, object value)
        {
            if (!this.CustomValues.ContainsKey(key))
            {
                this.CustomValues.Add(key, new List<string>());
            }

            this.CustomValues[key].Add(value.ToString());
        }

        /// <summary>
        /// Only accepts another HttpRecording; any other IHttpRecording yields false and nothing
        /// changes. On success both recordings refer to the same response object and the same
        /// custom-value dictionary, so the origin marker added below is also visible in the source,
        /// and later additions on either side show in both. The marker is written only when absent,
        /// so a chain of duplications keeps the first origin's request Id.
        /// </summary>
        public bool DuplicateResponseFrom(IHttpRecording sourceRecording)
        {
            if (!(sourceRecording is HttpRecording httpRecording))
                return false;

            this.Response = httpRecording.Response;
            this.CustomValues = httpRecording.CustomValues;
            if (!this.CustomValues.ContainsKey(CUSTOM_VALUE_GENERAL_RESPONSE_DUPLICATED_FROM))
            {
                this.CustomValues.Add(CUSTOM_VALUE_GENERAL_RESPONSE_DUPLICATED_FROM, new List<string> { httpRecording.Request.Id.ToString() });
            }

            return true;
        }

        /// <summary>
        /// Stamps ServeTime with UtcNow and copies the status and headers from the response
        /// wrapper. TotalTime is the gap from the request's ArrivalTime to that stamp, so it is
        /// only meaningful when ArrivalTime is also UTC. The integer status is cast to
        /// HttpStatusCode, so an undefined number keeps its value and its name prints as that
        /// number.
        /// </summary>
        public void WithResponse(IHttpListenerResponseWrapper httpResponse)
        {
            this.Response.ServeTime = DateTime.UtcNow;
            this.Response.StatusCode = (HttpStatusCode)httpResponse.StatusCode;
            this.Response.StatusDescription = httpResponse.StatusDescription;
            this.Response.Headers = httpResponse.Headers;

            this.TotalTime = this.Response.ServeTime - this.Request.ArrivalTime;
        }

        /// <summary>
        /// Builds a list of sections, each a header plus key/value rows. General always comes
        /// first; request and response headers and bodies, the exception and custom values are
        /// added only when present. Every section is then flattened into text and the separator
        /// block is appended. Sections stay in the order added unless custom values exist; in that
        /// case same-named sections are merged and everything is sorted by header.
        /// </summary>
        [UsedImplicitly]
        public IEnumerable<string> AsFormattedLinesForFile()
        {
            // Statuscode + statusdescription (without space + statuscode)
            var statusCodeAndName = this.Response.StatusCode.HasValue
                ? Format.AsInvariant($"{(int)this.Response.StatusCode.Value} {this.Response.StatusCode}")
                : null;
            // Example: status 404 with description "Not Found" becomes "NotFound" once spaces are
            // removed, which equals the enum name, so only "404 NotFound" is shown. A description
            // of "Item missing" gives "404 NotFound (Item missing)". With no status code the
            // description alone is used, and with neither the row value is null and prints empty.
            var statusDescription = !string.IsNullOrEmpty(this.Response.StatusDescription) && this.Response.StatusDescription.Replace(" ", string.Empty) != this.Response.StatusCode?.ToString()
                ? this.Response.StatusDescription
                : null;
            var statusCode = statusCodeAndName != null ? statusCodeAndName + (statusDescription != null ? Format.AsInvariant($" ({statusDescription})") : string.Empty) : statusDescription;

            // General is always present with nine rows, so the Formatting constructor below never
            // takes the maximum of an empty row set.
            var result = new List<Section>
            {
                new Section(
                    "General",
                    new Dictionary<string, object>
                    {
                        { "Server Name", this.ServerName },
                        { "Request Method", this.Request.Method },
                        { "Request URL", this.Request.Url },
                        { "Status Code", statusCode },

                        { "Request Id", this.Request.Id },
                        { "Request Arrival Time", this.Request.ArrivalTime },
                        { "Request Handle Time", this.Request.HandleTime },
                        { "Response Serve Time", this.Response.ServeTime },
                        { "Total Time", this.TotalTime }
                    })
            };

            var requestHeader = this.Request.Headers;
            // Added only when the header collection exists and has at least one key. Each header
            // name becomes a row holding its value.
            if (requestHeader?.AllKeys.Any() == true)
            {
                result.Add(new Section(
                    "Request Headers",
                    this.Request.Headers.AllKeys.ToDictionary(header => header, header => (object)this.Request.Headers[header])));
            }

            // Either a body text or a known length is enough to show the section. Whichever is
            // missing prints as an empty value.
            if (this.Request.Body != null || this.Request.BodyLength.HasValue)
            {
                result.Add(new Section(
                    "Request Body",
                    new Dictionary<string, object>
                    {
                        { "Length", this.Request.BodyLength },
                        { "Content", this.Request.Body }
                    }));
            }

            var responseHeader = this.Response.Headers;
            if (responseHeader?.AllKeys.Any() == true)
            {
                result.Add(new Section(
                    "Response Headers",
                    this.Response.Headers.AllKeys.ToDictionary(header => header, header => (object)this.Response.Headers[header])));
            }

            if (this.Response.Body != null || this.Response.BodyLength.HasValue)
            {
                result.Add(new Section(
                    "Response Body",
                    new Dictionary<string, object>
                    {
                        { "Length", this.Response.BodyLength },
                        { "Content", this.Response.Body }
                    }));
            }

            // The stack trace is split into trimmed lines, and FormatRow prints each element of
            // that array on its own line beneath the "Stack Trace" key.
            if (this.Exception != null)
            {
                result.Add(new Section(
                    "Exception",
                    new Dictionary<string, object>
                    {
                        { "Type", this.Exception.GetType().FullName },
                        { "Message", this.Exception.Message },
                        { "Stack Trace", this.Exception.StackTrace.SplitRows(true) }
                    }));
            }

            if (this.CustomValues.Any())
            {
                // Each key is split at its first '|' only. "REST|URI Template" goes to section
                // "REST" as row "URI Template", while "Record Info" has no prefix, is grouped
                // under a null key and shown as "Other". The List<string> values stay enumerables,
                // so each entry becomes its own line.
                result.AddRange(this.CustomValues
                    .Select(x => new { KeySplit = x.Key.Split(new[] { '|' }, 2), x.Value })
                    .GroupBy(x => x.KeySplit.Length > 1 ? x.KeySplit[0] : null, x => new { Key = x.KeySplit.Length > 1 ? x.KeySplit[1] : x.KeySplit[0], x.Value })
                    .Select(x => new Section(x.Key ?? "Other", x.ToDictionary(y => y.Key, y => (object)y.Value))));

                // Sections sharing a header, such as a custom "General|..." key and the built-in
                // General section, are merged into one. Row names must be unique within a merged
                // section, because ToDictionary throws on a duplicate key. Headers are then
                // ordered case-insensitively with the invariant culture, so "Exception" sorts
                // before "General".
                result = result
                    .GroupBy(item => item.Header)
                    .Select(g => new Section(g.Key, g.SelectMany(item => item.Rows).ToDictionary(pair => pair.Key, pair => pair.Value)))
                    .OrderBy(item => item.Header, _headerComparer)
                    .ToList();
            }

            // Key width is computed over all sections together, so values line up across the whole
            // recording rather than per section.
            var formatting = new Formatting(result);

            return result
                .SelectMany(section => FormatSection(section, formatting))
                .Concat(_requestSeparator);
        }

        #endregion Methods

        #region Methods (Static) (1)

        /// <summary>
        /// Emits the upper-cased header padded with dashes to 76 characters in total; "General" (7)
        /// is followed by a space and 68 dashes. Next come the rows, with keys right-aligned to
        /// MaxKeyLength, then one blank line.
        /// </summary>
        private static IEnumerable<string> FormatSection(Section section, Formatting formatting)
        {
            yield return section.Header.ToUpperInvariant() + " " + new string('-', 75 - section.Header.Length);

            foreach (var row in section.Rows)
            {
                // Left padding right-aligns the key: with MaxKeyLength 20, the key "Length" gets
                // 14 leading spaces.
                var rowKey = new string(' ', formatting.MaxKeyLength - row.Key.Length) + row.Key;

                foreach (var item in FormatRow(rowKey, row.Value, formatting))
                {
                    yield return item;
                }
            }

            yield return string.Empty;
        }

        /// <summary>
        /// Handles three cases. A string containing line breaks prints one line per row of text,
        /// any other enumerable prints each element recursively, and anything else prints once
        /// through Format. Only the first line carries the key; after it, key is set to null, so
        /// Append yields null and the line starts with ValueIndentation, keeping continuation
        /// values aligned under the first value.
        /// </summary>
        private static IEnumerable<string> FormatRow(string key, object value, Formatting formatting)
        {
            if (value is string valueAsString && valueAsString.SplitRows() is var array && array.Length > 1)
            {
                foreach (var subValue in array)
                {
                    // Each piece is a single-line string, so the recursive call yields exactly one
                    // line and First is enough.
                    yield return FormatRow(key, subValue, formatting).First();

                    key = null;
                }
            }
            else if (value.IsNot<string>() && value is System.Collections.IEnumerable values)
            {
                foreach (var subValue in values)
                {
                    foreach (var item in FormatRow(key, subValue, formatting))
                    {
                        yield return item;
                    }

                    key = null;
                }
            }
            else
            {
                // Example: with MaxKeyLength 20, a first line is the padded key, " : " and the
                // value, while a continuation line starts with 23 spaces. Null values format to an
                // empty string.
                yield return (key.Append(Formatting.KEY_VALUE_SEPARATOR) ?? formatting.ValueIndentation) + value.Format();
            }
        }

        #endregion Methods (Static)

        #region Constants and Private Fields (2)

        /// <summary>
        /// Appended after the last section to close one recording: a blank line, a line of 150 '='
        /// characters and three blank lines.
        /// </summary>
        private static readonly string[] _requestSeparator =
        {
            string.Empty,
            new string('=', 150),
            string.Empty,
            string.Empty,
            string.Empty
        };

        private static readonly HeaderComparer _headerComparer = new HeaderComparer();

        #endregion Constants and Private Fields 

        #region Structs (1)

        /// <summary>
        /// Holds the layout width computed once per formatted recording. ValueIndentation is
        /// MaxKeyLength plus the separator length in spaces, e.g. 20 + 3 = 23, matching where
        /// values start on key lines.
        /// </summary>
        private struct Formatting
        {
            #region Constructors (1)

            public Formatting(IEnumerable<Section> sections)
            {
                this.MaxKeyLength = sections.SelectMany(section => section.Rows).Max(row => row.Key.Length);
                this.ValueIndentation = new string(' ', this.MaxKeyLength + KEY_VALUE_SEPARATOR.Length);
            }

            #endregion Constructors

            #region Constants (Static) (1)

            public const string KEY_VALUE_SEPARATOR = " : ";

            #endregion Constants (Static)

            #region Properties (2)

            public int MaxKeyLength { get; }

            public string ValueIndentation { get; }

            #endregion Properties
        }

        #endregion Structs

        #region Types (2)

        /// <summary>
        /// A named block of output rows. Values may be single objects, multi-line strings or
        /// enumerables, which FormatRow handles differently.
        /// </summary>
        private class Section
        {
            #region Constructors (1)

            public Section(string header, IDictionary<string, object> rows)
            {
                this.Header = header;
                this.Rows = rows;
            }

            #endregion Constructors

            #region Properties (2)

            public string Header { get; }

            public IDictionary<string, object> Rows { get; }

            #endregion Properties
        }

        /// <summary>
        /// Orders headers case-insensitively with the invariant culture and places null after every
        /// non-null header; two nulls compare equal.
        /// </summary>
        private class HeaderComparer : IComparer<string>
        {
            #region Methods (1)

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Globalization", "CA1309:UseOrdinalStringComparison", MessageId = "System.String.Compare(System.String,System.String,System.StringComparison)")]
            public int Compare(string x, string y)
            {
                if (x == null && y == null)
                {
                    return 0;
                }

                if (x == null)
                {
                    return 1;
                }

                if (y == null)
                {
                    return -1;
                }

                return string.Compare(x, y, StringComparison.InvariantCultureIgnoreCase);
            }

            #endregion Methods
        }

        #endregion Types
    }

    public static class HttpRecordingExtensions
    {
        #region Methods (Static) (2)

        /// <summary>
        /// Runs the action only for a non-null recording, so a null recording makes the call a
        /// no-op.
        /// </summary>
        public static void IfNotNull(this IHttpRecording httpRecording, Action<IHttpRecording> action)
        {
            if (httpRecording != null)
            {
                action(httpRecording);
            }
        }

        [UsedImplicitly]
        internal static string[] SplitRows(this string str, bool trim = false)
        {
            // "\r\n" is listed first so a Windows line break counts as one break, not two:
            // "a\r\nb" gives ["a","b"]. Empty entries are kept, so "a\n\nb" gives three rows.
            var array = str.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None);

            return !trim
                ? array
                : array.Select(x => x.Trim()).ToArray();
        }

        /// <summary>
        /// DateTime values, boxed or nullable, use an invariant format with six fractional digits
        /// and the K offset suffix, so a UTC value ends in "Z". Anything else uses ToString, and
        /// null becomes an empty string.
        /// </summary>
        internal static string Format(this object obj)
        {
            return obj as DateTime? is { } date
                ? date.ToString("yyyy-MM-dd HH:mm:ss.ffffffK", CultureInfo.InvariantCulture)
                : obj?.ToString() ?? string.Empty;
        }

        #endregion Methods (Static)

        #region Methods (Static) (1)

        [UsedImplicitly]
        internal static string Append(this string str1, string str2)
        {
            // Returns null for a null first string instead of concatenating, which lets FormatRow
            // fall back to indentation through ??.
            return str1 == null
                ? null
                : str1 + str2;
        }

        #endregion Methods (Static)
    }

    public abstract partial class ServerGlobalParameters : IServerGlobalParameters
    {
        #region Constructors (1)

        /// <summary>
        /// Builds both parameter groups at once; the recording folder defaults to the system root
        /// folder from the supplied folder information.
        /// </summary>
        protected ServerGlobalParameters(SelneTro.IO.ISystemFolderInformation systemFolderInformation)
        {
            this.HttpConnection = new ServerGlobalParametersHttpConnection();
            this.RecordCommunication = new ServerGlobalParametersRecordCommunication(systemFolderInformation.GetSystemRootFolder());
        }

        #endregion Constructors

        #region Properties (2)

        public IServerGlobalParametersHttpConnection HttpConnection { get; }

        public IServerGlobalParametersRecordCommunication RecordCommunication { get; }

        #endregion Properties
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersHttpConnection : IServerGlobalParametersHttpConnection
        {
            #region Constructors (1)

            public ServerGlobalParametersHttpConnection()
            {
                this.ThreadPool = new ServerGlobalParametersHttpConnectionThreadPool();
            }

            #endregion Constructors

            #region Properties (1)

            public IServerGlobalParametersHttpConnectionThreadPool ThreadPool { get; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersHttpConnectionThreadPool : IServerGlobalParametersHttpConnectionThreadPool
        {
            #region Constructors (1)

            /// <summary>
            /// Sets default values for the temporary worker thread parameters. Each property is
            /// get-only, so these holder objects stay the same for the lifetime of the instance.
            /// </summary>
            public ServerGlobalParametersHttpConnectionThreadPool()
            {
                this.CreateTempWorkerThreadCondition = new ServerGlobalParametersVariables5<double, double, double, double, double>
                {
                    X1 = 250,
                    X2 = 1.2,
                    X3 = 5,
                    X4 = 10,
                    X5 = 640
                };

                this.InitialTempWorkerThreadLifeSpan = new ServerGlobalParametersVariables1<double>
                {
                    X1 = 60000
                };

                this.AdjustTempWorkerThreadLifeSpanCondition = new ServerGlobalParametersVariables1<double>
                {
                    X1 = 2
                };

                this.AdjustedTempWorkerThreadLifeSpan = new ServerGlobalParametersVariables1<double>
                {
                    X1 = 2
                };
            }

            #endregion Constructors

            #region Properties (5)

            public IServerGlobalParametersVariables5<double, double, double, double, double> CreateTempWorkerThreadCondition { get; }

            public IServerGlobalParametersVariables1<double> InitialTempWorkerThreadLifeSpan { get; }

            public IServerGlobalParametersVariables1<double> AdjustTempWorkerThreadLifeSpanCondition { get; }

            public IServerGlobalParametersVariables1<double> AdjustedTempWorkerThreadLifeSpan { get; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        /// <summary>
        /// Base of a chain in which each VariablesN type adds one property XN, so Variables5
        /// exposes X1 through X5, each with its own type parameter.
        /// </summary>
        private class ServerGlobalParametersVariables1<T> : IServerGlobalParametersVariables1<T>
        {
            #region Properties (1)

            public T X1 { get; set; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersVariables2<T1, T2> : ServerGlobalParametersVariables1<T1>, IServerGlobalParametersVariables2<T1, T2>
        {
            #region Properties (1)

            public T2 X2 { get; set; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersVariables3<T1, T2, T3> : ServerGlobalParametersVariables2<T1, T2>, IServerGlobalParametersVariables3<T1, T2, T3>
        {
            #region Properties (1)

            public T3 X3 { get; set; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersVariables4<T1, T2, T3, T4> : ServerGlobalParametersVariables3<T1, T2, T3>, IServerGlobalParametersVariables4<T1, T2, T3, T4>
        {
            #region Properties (1)

            public T4 X4 { get; set; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        private class ServerGlobalParametersVariables5<T1, T2, T3, T4, T5> : ServerGlobalParametersVariables4<T1, T2, T3, T4>, IServerGlobalParametersVariables5<T1, T2, T3, T4, T5>
        {
            #region Properties (1)

            public T5 X5 { get; set; }

            #endregion Properties
        }

        #endregion Types
    }

    public abstract partial class ServerGlobalParameters
    {
        #region Types

        /// <summary>
        /// Maps a recording category to a file path, caching results per lowercase category in a
        /// concurrent dictionary. The cache is cleared whenever the folder or the file-name
        /// template changes.
        /// </summary>
        private class ServerGlobalParametersRecordCommunication : IServerGlobalParametersRecordCommunication
        {
            #region Fields (3)

            private readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> _filePathNames;

            private string _filePath;
            private string _fileNameTemplate;

            #endregion Fields

            #region Constructors (1)

            public ServerGlobalParametersRecordCommunication(string systemRootFolder)
            {
                this._filePathNames = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

                this._filePath = systemRootFolder;
                // With this default template, category "orders" maps to "orders.rec" in the root
                // folder.
                this._fileNameTemplate = "<category>.rec";
            }

            #endregion Constructors

            #region Properties (3)

            /// <summary>
            /// Left at false by the constructor.
            /// </summary>
            public bool Enabled { get; set; }

            public string FilePath
            {
                get => this._filePath;
                set
                {
                    this._filePath = value;
                    // Clearing the cache makes later lookups rebuild paths from the new folder;
                    // paths already handed out do not change.
                    this._filePathNames.Clear();
                }
            }

            public string FileNameTemplate
            {
                get => this._fileNameTemplate;
                set
                {
                    this._fileNameTemplate = value;
                    // Clearing the cache makes later lookups apply the new template.
                    this._filePathNames.Clear();
                }
            }

            #endregion Properties

            #region Methods (2) 

            // Public Methods (1) 

            public string GetFilePathName(string category)
            {
                // Lower-casing the key makes "Orders" and "orders" share one entry and one file,
                // and MakeFilePathName receives that lowercase form. A null category throws here.
                // Under concurrent first calls, GetOrAdd may run the factory more than once, but
                // only one result is kept.
                return this._filePathNames.GetOrAdd(category.ToLowerInvariant(), this.MakeFilePathName);
            }

            // Private Methods (1) 

            private string MakeFilePathName(string category)
            {
                try
                {
                    // The pattern matches the whole template, and because the first group is
                    // greedy it picks the last <...> placeholder. That placeholder is replaced by
                    // the category while the text before and after is kept:
                    // "log_<x>_<category>.rec" with "api" gives "log_<x>_api.rec". A template
                    // without a placeholder is returned unchanged, so all categories share one
                    // file.
                    return Path.Combine(this.FilePath, System.Text.RegularExpressions.Regex.Replace(this.FileNameTemplate, "(.*)\\<[0-9a-zA-Z]*\\>(.*)", Format.AsInvariant($"$1{category}$2")));
                }
                catch
                {
                    // Any failure, such as a path that Path.Combine rejects, yields null. GetOrAdd
                    // caches that null until FilePath or FileNameTemplate is set again.
                    return null;
                }
            }

            #endregion Methods
        }

        #endregion Types
    }
}
