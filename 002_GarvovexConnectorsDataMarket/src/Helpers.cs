/*
 * Gives the connector HTTP access to a remote data API and to the local repository service.
 * CertificateHandler resolves this host's name and picks X.509 certificates from the local
 * certificate stores. Helpers uses the client certificate and the repository host name to fetch
 * license details, then attaches them as headers to each data API request. A SQL-like SELECT is
 * parsed by QueryParser and filter_elements into a query string. CreateResponse formats that
 * string into a CSV URL and returns the open response stream. CreateAPIRequest fetches license
 * information again for every data API request, so one data call can trigger repository calls
 * before it.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using Garvovex.Connectors.Common;
using Garvovex.Connectors.Common.DataContracts;
using Garvovex.Connectors.Common.Services;
using Garvovex.Connectors.Common.Utilities;
using Garvovex.Connectors.DataMarket.JSON.Commands;
using Newtonsoft.Json;
using IoFile = System.IO.File;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Security.Claims;
using System.Linq;
using System.Text;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse;
using Garvovex.Connectors.Parse.Data;
using System.Security.Cryptography;
using log4net;
using log4net.Config;


namespace Garvovex.Connectors.DataMarket
{
    /// <summary>
    /// Static helpers shared by the process: host name lookup, a cached repository host name, and
    /// certificate search by subject name.
    /// </summary>
    public static class CertificateHandler
    {
	/// <summary>
	/// Extension OID used when no thumbprint is given; only certificates that carry this extension
	/// are candidates.
	/// </summary>
	private const string QV_CERT_EXTENSION_OID = "1.3.6.1.5.5.7.13.3";
	/// <summary>
	/// Cache for GetRepositoryHostName. It is null until the first call, then holds either the
	/// decoded Host.cfg value or the DNS fallback for the rest of the process.
	/// </summary>
	private static string repositoryHostName;

        /// <summary>
        /// Resolves the loopback name through DNS and returns the host entry's name, which
        /// FindServiceCert then compares against a certificate subject CN.
        /// </summary>
        public static string GetMachineName()
        {
	   // Do not use Environment.MachineName, it can be lower case/different from certificate CN
	   return System.Net.Dns.GetHostEntry(new Uri("http://localhost").DnsSafeHost).HostName;
        }

        public static string GetRepositoryHostName()
        {
            if (repositoryHostName == null) // Read from Host.cfg *once* (never changes during the lifetime of the process)
            {
                // Any SystemException from reading or decoding, such as a missing file, an I/O
                // error or text that is not valid Base64, drops to the DNS name. Both outcomes are
                // cached, so a Host.cfg created later is not picked up.
                try
                {
                    string sDevPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData); // MyDocuments points to something stupid on machines with no logged on users
                    string sPath = Path.Combine(sDevPath, "Garvovex", "Sense", "Host.cfg");
                    string sContent = System.IO.File.ReadAllText(sPath);
                    // The file holds the host name as Base64 text of its UTF-8 bytes, not as the
                    // plain name.
                    byte[] bytes = Convert.FromBase64String(sContent);
                    repositoryHostName = Encoding.UTF8.GetString(bytes);
                }
                catch(SystemException e)
                {
                    LoggingService.GetLog().Warn("Failed to load hostname from Host.cfg, falling back on Dns.GetHostEntry(localhost).HostName", e);
                    repositoryHostName = GetMachineName();
                }
            }

            return repositoryHostName;
        }

        /// <summary>
        /// Finds the service cert used by this process.
        /// The optional parameter thumbprint is provided on legacy Secure Store connectors, since the correct service cert is known on them
        /// </summary>
        /// <param name="thumbprint">Optional thumbprint to look for</param>
        /// <returns>The service cert</returns>
        public static X509Certificate2 FindServiceCert(string thumbprint)
        {
            X509Certificate2 result;

            var machineName = GetMachineName();
            // The service certificate is the one whose subject is exactly CN=<DNS host name>. A
            // null or empty thumbprint makes FindCert search by the extension instead.
            result = FindCert(StoreName.My, StoreLocation.LocalMachine, machineName, thumbprint);

            return result;
        }

        public static X509Certificate2 FindClientCertificate()
        {
            // Searches the current user's personal store rather than the machine store. When this
            // yields null, MakeRepositoryAPIRequest returns no data.
            return FindCert(StoreName.My, StoreLocation.CurrentUser, "GarvovexClient");
        }

        /// <summary>
        /// Returns the first certificate whose subject equals CN=certName, ignoring case, or null
        /// when none matches. A subject with further name parts, such as an added O= entry, does
        /// not match.
        /// </summary>
        private static X509Certificate2 FindCert(StoreName storeName, StoreLocation storeLocation, string certName, string thumbprint = "")
        {
            var store = new X509Store(storeName, storeLocation);
            store.Open(OpenFlags.ReadOnly);

            // Find with validOnly set to true keeps only certificates that pass validation, so an
            // expired or untrusted certificate is skipped even if its subject matches. A
            // thumbprint replaces the extension filter rather than adding to it.
            X509Certificate2Collection foundCerts = string.IsNullOrEmpty(thumbprint)
                ? store.Certificates.Find(X509FindType.FindByExtension, QV_CERT_EXTENSION_OID, true)
                : store.Certificates.Find(X509FindType.FindByThumbprint, thumbprint, true);
            IList<X509Certificate2> certs = new List<X509Certificate2>();

            foreach (var cert in foundCerts)
            {
                if (string.Equals(cert.Subject, "CN=" + certName, StringComparison.OrdinalIgnoreCase))
                {
                    certs.Add(cert);
                }
            }

            if (certs.Count == 0)
            {
                return null;
            }

            // Duplicates are reported on the console, not in the log, and the first one in store
            // enumeration order is used.
            if (certs.Count > 1)
            {
                Console.WriteLine("Warning: more than one certificate for <" + certName + "> found");
            }

            var result = certs[0];
            store.Close();

            return result;
        }
    }

    /// <summary>
    /// Builds and sends requests to the data API and the repository API. The constructor fixes the
    /// base URL, URL templates and user agent for the life of the instance.
    /// </summary>
    public class Helpers
    {
        /// <summary>
        /// Environment variable that can replace ApiUrlDefault; the constructor reads machine scope
        /// first, then process scope.
        /// </summary>
        private const string ApiUrlEnvironmentVariable = "GARVOVEX_DATAMARKET_API_URL";
        private const string ApiUrlDefault = "https://datamarket-api.example/api/v6/";
        /// <summary>
        /// Sent as a header on every data API request by SetRequestHeaders.
        /// </summary>
        private const string _apiKey = "YOUR_DATAMARKET_API_KEY";

        /// <summary>
        /// Static logger used by CreateAPIRequest; the instance Log field serves the license and
        /// header code.
        /// </summary>
        private static ILog log = LoggingService.GetLog();
        private readonly ILog Log = LoggingService.GetLog();

        private readonly string _apiUrl;
        /// <summary>
        /// URL templates built once from _apiUrl. string.Format fills each {0} with the raw query
        /// string or dataset id.
        /// </summary>
        private readonly string _dsListUrlFormatCSV;
        private readonly string _dsTableUrlFormatCSV;
        private readonly string _inventoryUrlFormat;
        private readonly string _dsInfoUrlFormat;
        private readonly string _userAgent;

        private readonly EnvironmentManager _environmentManager;

        public Helpers(EnvironmentManager environmentManager)
        {
            // Use local backend api for development
            string apiUrlOverride = null;
            // Reading a machine-scope variable can throw SecurityException without the needed
            // permission. The exception is swallowed so the process-scope read below still runs.
            try { apiUrlOverride = Environment.GetEnvironmentVariable(ApiUrlEnvironmentVariable, EnvironmentVariableTarget.Machine); }
            catch (System.Security.SecurityException) { }
            // Mono keeps no machine-level variables; there the process's own (inherited) one is read.
            apiUrlOverride = apiUrlOverride ?? Environment.GetEnvironmentVariable(ApiUrlEnvironmentVariable);

            // A blank or whitespace-only override means the default. An override must end with a
            // slash, because endpoint names are appended directly: one ending in /api/ gives a
            // table template ending in /api/table.csv?ds={0}.
            _apiUrl = string.IsNullOrWhiteSpace(apiUrlOverride) ? ApiUrlDefault : apiUrlOverride;

            _dsListUrlFormatCSV = _apiUrl + "measures.csv?repr=label.split&ds={0}";
            _dsTableUrlFormatCSV = _apiUrl + "table.csv?ds={0}";
            _inventoryUrlFormat = _apiUrl + "inventory.json";
            _dsInfoUrlFormat = _apiUrl + "information.json?ds={0}";

            // The connector's own application version goes into the user agent sent with every
            // data API request.
            _userAgent = $"Garvovex DataMarket Connector/{VersionUtils.GetApplicationVersion()} Garvovex Sense/3.2";
            _environmentManager = environmentManager;
        }

        /// <summary>
        /// Thrown by QueryParser when the first token of the query is not SELECT.
        /// </summary>
        public class InvalidSQLException : Exception
        {
            public InvalidSQLException()
            {
            }

            public InvalidSQLException(string message) : base(message)
            {
            }
        }

        /// <summary>
        /// Turns a SELECT query into the pieces used to build a data API URL. After construction,
        /// querystring is the text for the {0} slot of the chosen template, and querytype is
        /// dimension, fact or legacy. The legacy flag is true when the column list is *.
        /// </summary>
        public class QueryParser
        {
            public string querystring;
            public string querytype;
            public string tablename;
            public string[] columns;
            public bool legacy;    //indicates old-style "select * from tablename" query; should be handled as though it were legacy connector
            public bool has_made_preview_request; //indicates if the preview request has been made or not

            public QueryParser(string query)
            {
                // Filter out all quote-contained strings, replace with a ##<no>## and store a mapping for later
                // Why? Because quote-contained strings could break any of the more naive stuff we try to do below
                Regex number_quotes = new Regex("##\\d+##");
                // Lazily matches from any single or double quote to the next quote of either kind.
                // The stored value has every quote mark removed.
                Regex quotes = new Regex("['\"].*?[\"']");
                Dictionary<string, string> substitutions = new Dictionary<string, string>();
                int placeholderNumber = 0;
                // For example, SELECT a FROM fact:ds1 WHERE region='us' becomes SELECT a FROM
                // fact:ds1 WHERE region=##0##, with ##0## mapped to us.
                string result = quotes.Replace(query, m =>
                {
                    string placeholder = "##" + placeholderNumber + "##";
                    substitutions[placeholder] = m.Value.Replace("\"", "").Replace("'", "");
                    placeholderNumber++;
                    return placeholder;
                });
    
                // General cleanup of spacing
                Regex remove_spacing = new Regex(@"\s*([<>=,]+)\s*");
                // Removes whitespace around runs of <, >, = and commas, so a , b becomes a,b and
                // time >= x becomes time>=x, each one token.
                result = remove_spacing.Replace(result, "$1");

                // Split the query
                string[] splitresult = result.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);  // null separator splits on whitespace; this overload ignores empty results
                // The query needs at least a SELECT token and a column token; the keyword
                // comparison ignores case.
                if (splitresult[0].ToLowerInvariant() != "select")
                {
                    throw new InvalidSQLException("SELECT statement must begin with SELECT!");
                } else {
                    // A * column list makes CreateResponse use the measures list template instead
                    // of the table template.
                    legacy = splitresult[1] == "*";

                    if (!legacy)
                    {
                        columns = splitresult[1].Split(',');

                        int columnIndex = 0;
                        foreach (string column in columns)
                        {
                            // Placeholders are restored per column, so a quoted column keeps its
                            // case and may hold spaces or commas without being split.
                            columns[columnIndex] = number_quotes.Replace(column, m => substitutions[m.Value]);
                            columnIndex++;
                        }
                    }

                    int where;
                    // After a break, where holds the FROM index. Without FROM the loop ends at the
                    // token count, and querytype and tablename stay null.
                    for (where = 0; where < splitresult.Length; where++)
                    {
                        string element = splitresult[where];
                        if (element.ToLowerInvariant() == "from")
                        {
                            // The target is lowercased before its prefix is checked; quoted text
                            // keeps its case only because it is still a placeholder at this point.
                            string froms = splitresult[where + 1].ToLowerInvariant();
                            // FROM dimension:ds1!region gives tablename ds1 and querystring
                            // ds1&dim=region; a dimension target must contain ! to supply the
                            // dimension part.
                            if (froms.StartsWith("dimension:"))
                            {
                                querytype = "dimension";
                                string dims = froms.Replace("dimension:", "");
                                string[] dimsel = dims.Split('!');
                                tablename = dimsel[0];
                                querystring = string.Format(
                                    "{0}&dim={1}",
                                    $"{dimsel[0]}{(splitresult.Length > where + 2 ? "!" + splitresult[where + 3] : "")}",
                                    dimsel[1]
                                );

                                querystring = number_quotes.Replace(querystring, m => substitutions[m.Value]);
                                // Dimension queries return here, so their WHERE conditions never
                                // go through filter_elements.
                                return;
                            }
                            else if (froms.StartsWith("fact:"))
                            {
                                querytype = "fact";
                                tablename = froms.Replace("fact:", "");
                                break;
                            }
                            else
                            {
                                // Any other target, such as the quoted name built by
                                // BuildSelectStatementCommand, is legacy. Its placeholder is
                                // restored here so the table name keeps its case.
                                querytype = "legacy";
                                tablename = number_quotes.Replace(
                                    froms,
                                    m => substitutions[m.Value]
                                );
                                break;
                            }
                        }
                    }

                    // Remove all the stuff we won't be needing
                    string[] removed = splitresult.Skip(where + 3).ToArray();

                    // Put together the filters
                    querystring = filter_elements(string.Join(" ", removed).ToLowerInvariant(), tablename);
                    querystring = number_quotes.Replace(querystring, m => substitutions[m.Value]);
                }
            }
        }

        /// <summary>
        /// Builds the query string from a lowercased WHERE clause: the table name, then ! and the
        /// non-time conditions joined by colons, then the most-recent parameters, then one time
        /// bound. For example, region=us and time&gt;=start and measure=gdp on table ds1 gives
        /// ds1!region=us:MEASURE=gdp&amp;mindate=start.
        /// </summary>
        private static string filter_elements(string whereclause, string tablename)
        {
            string MAX = "&order=-time&maxdate=most-recent&limit_time=1";
            bool maxdate = false;
            List<string> elements = new List<string>(0);
            elements.Add(tablename);
            List<string> others = new List<string>(0);
            string element = "";
            string timefilter = "";
            // Splitting on " and " works because the caller joined tokens with single spaces and
            // lowercased them. An "and" inside a quoted value is still a placeholder, so it is not
            // split.
            foreach (var arg in whereclause.Split(new string[] { " and " }, StringSplitOptions.RemoveEmptyEntries))
            {

                element = arg;
                if (element.StartsWith("time"))
                {
                    element = Regex.Replace(element, @"\s+", " ");
                    // A time condition ending in "most recent" turns on the most-recent parameters
                    // and adds no date bound.
                    if (element.EndsWith("most recent"))
                    {
                        maxdate = true;
                    }
                    else
                    {
                        // The value is the text after the last operator character. <= selects
                        // maxdate and every other operator selects mindate. A later time condition
                        // replaces timefilter, so only the last one is sent.
                        string[] elementsplit = Regex.Split(element, "[<>=]");
                        string date = elementsplit.Last();
                        date = date.Replace("\"", "");
                        string mode = element.Contains("<=") ? "maxdate" : "mindate";
                        timefilter = "&" + mode + "=" + date;
                    }
                }
                else
                {
                    others.Add(element);
                }
            }
            if (others.Count > 0)
            {
                elements.Add("!");
                elements.Add(string.Join(":", others));
            }
            if (maxdate)
            {
                elements.Add(MAX);
            }
            elements.Add(timefilter);
            string res = string.Join("", elements);
            // The replacement covers the whole string, table name included, not only the filter
            // names.
            res = res.Replace("measure","MEASURE");
            return res;
        }

        /// <summary>
        /// Returns the open response stream, which the caller must read and dispose. A null postfix
        /// adds nothing, since string concatenation treats null as empty. Parse and web errors
        /// propagate to the caller.
        /// </summary>
        public Stream CreateResponse(string query, string postfix = "", string jwt = null)
        {
            var queryParser = new QueryParser(query);

            string url = _dsTableUrlFormatCSV;
            if (queryParser.legacy) {
                url = _dsListUrlFormatCSV;
            }
            HttpWebRequest request = CreateAPIRequest(string.Format(url, queryParser.querystring + postfix), jwt);

            WebResponse response = request.GetResponse();

            Stream stream = response.GetResponseStream();

            return stream;
        }

        public string GetInventory()
        {
            // CreateAPIRequest sees that this URL ends with inventory.json and appends the package
            // list and icon parameters.
            HttpWebRequest request = CreateAPIRequest(_inventoryUrlFormat);

            using (WebResponse response = request.GetResponse())
            {
                Stream stream = response.GetResponseStream();

                using (TextReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public string GetDatasetInfo(string datasetId)
        {
            // The dataset id is placed into the ds parameter as given, and the JSON body is
            // returned as unparsed text.
            HttpWebRequest request = CreateAPIRequest(string.Format(_dsInfoUrlFormat, datasetId));

            using (WebResponse response = request.GetResponse())
            {
                Stream stream = response.GetResponseStream();

                using (TextReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Picks the license source in order: a non-blank JWT, then desktop mode with no license,
        /// then the repository settings endpoint. A null result returns blank details without a
        /// serial. Any other result gets the serial from a second repository request.
        /// </summary>
        public DataMarketLicenseDetails GetDataMarketLicenseInfo(string jwt = null)
        {
            DataMarketLicenseDetails result;
            if (!string.IsNullOrWhiteSpace(jwt))
            {
                try
                {
                    result = Jwt.MakeLicenseDetails(jwt);
                }
                catch (Exception e)
                {
                    // A JWT that fails does not fall through to the repository. Blank details are
                    // used instead, and they still go through the serial lookup below.
                    Log.Error("JWT failed to parse or validate; returning blank license", e);
                    result = CreateBlankLicenseDetails();
                }
            }
            else if (IsThisSenseDesktop())
            {
                LoggingService.GetLog().Info("Running in Sense Desktop, no DataMarket license");
                result = null;
            }
            else
            {
                result = MakeRepositoryAPIRequest<DataMarketLicenseDetails>("/qrs/datamarket/settings");
            }

            if (result == null)
            {
                return CreateBlankLicenseDetails();
            }

            DataMarketLicenseDetails dataMarketLicenseDetails = result;
            SenseLicenseDetails senseLicenseDetails = GetSenseLicenseDetails();
            // With no client certificate or a failed request, the lookup yields null and
            // senseSerial keeps whatever the details already had.
            if (senseLicenseDetails != null) { dataMarketLicenseDetails.senseSerial = senseLicenseDetails.serial; }

            return result;
        }

        private bool IsThisSenseDesktop()
        {
            var mode = _environmentManager.GetInstallationMode();
            return mode == InstallationMode.Desktop;
        }

        private bool IsSubPathOf(string path, string root)
        {
            DirectoryInfo pathInfo = new DirectoryInfo(path);
            DirectoryInfo rootInfo = new DirectoryInfo(root);

            for (DirectoryInfo parentInfo = pathInfo.Parent; parentInfo != null; parentInfo = parentInfo.Parent)
            {
                if (parentInfo.FullName == rootInfo.FullName) { return true; }
            }

            return false;
        }

        /// <summary>
        /// Every call fetches license details first, so a data API request may be preceded by
        /// repository requests. Any exception there, such as the wrapped creation error from
        /// MakeRepositoryAPIRequest, falls back to the ESSENTIALS package with no license headers.
        /// </summary>
        private HttpWebRequest CreateAPIRequest(string requestUriString, string jwt = null)
        {
            // Taken before the inventory parameters are appended; for the CSV and information URLs
            // it is the position of the ? that starts their query.
            int splitPoint = requestUriString.IndexOf('?');

            DataMarketLicenseDetails licInfo;
            string[] packages;
            try
            {
                licInfo = GetDataMarketLicenseInfo(jwt);
                packages = licInfo.packages;
            }
            catch (Exception)
            {
                licInfo = null;
                packages = new string[] { "ESSENTIALS" };
            }

            if (requestUriString.EndsWith("inventory.json"))
            {
                // With packages A and B the URL ends in
                // ?packages=A,B&icon_for=package,category,dataset&icon_format=svg. Blank license
                // details give an empty packages value.
                requestUriString += $"?packages={string.Join<string>(",", packages)}";
                requestUriString += "&icon_for=package,category,dataset&icon_format=svg";
            }

            log.Info("RequestUriString: " + requestUriString);

            HttpWebRequest request;
            // URLs over 2000 characters are POSTed to the path alone, with the query text as an
            // ASCII form body. Headers are set before GetRequestStream because they cannot change
            // once the body stream is open.
            if (requestUriString.Length > 2000)
            {
                /* Too long request, need to POST */
                string actualUrl = requestUriString.Substring(0, requestUriString.IndexOf('?'));
                string actualRequest = requestUriString.Substring(splitPoint + 1, requestUriString.Length - splitPoint - 1);

                request = (HttpWebRequest)WebRequest.Create(actualUrl);
                request.Method = "POST";
                SetRequestHeaders(request, licInfo, jwt);
                byte[] sentData = System.Text.Encoding.ASCII.GetBytes(actualRequest);

                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = sentData.Length;
                Stream requestStream = request.GetRequestStream();
                requestStream.Write(sentData, 0, sentData.Length);
                requestStream.Close();
            }
            else
            {
                request = (HttpWebRequest)WebRequest.Create(requestUriString);
                request.Method = "GET";
                SetRequestHeaders(request, licInfo, jwt);
            }

            // Timeout is in milliseconds, so 100000 is 100 seconds.
            request.Timeout = 100000;
            return request;
        }

        /// <summary>
        /// Adds the fixed API key and a deployment marker that differs in desktop mode. It also
        /// adds the JWT when one was given, and customer, serial and user headers when license
        /// details exist.
        /// </summary>
        private void SetRequestHeaders(HttpWebRequest request, DataMarketLicenseDetails licInfo, string jwt)
        {
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

            request.Headers.Add("X-DataMarket-Secret-Key", _apiKey);
            request.Headers.Add("X-Garvovex-Deployment-Type", IsThisSenseDesktop() ? "SelneTroDesktop" : "-");
            if (jwt != null)
            {
                request.Headers.Add("X-Garvovex-Cloud-JWT", jwt);
                Log.Info("Sending JWT");
            }
            if (licInfo != null)
            {
                request.Headers.Add("X-Garvovex-Customer-Key", licInfo.customerID);
                request.Headers.Add("X-Garvovex-Sense-License-Id", licInfo.senseSerial);
                if (licInfo.username != null)
                {
                    request.Headers.Add("X-Garvovex-User-Id", licInfo.username);
                }
            }

            request.UserAgent = _userAgent;
        }

        /// <summary>
        /// Blank details have an empty package list and an empty terms object; customer id, user
        /// name and serial stay null.
        /// </summary>
        private DataMarketLicenseDetails CreateBlankLicenseDetails()
            => new DataMarketLicenseDetails
            {
                packages = new string[0],
                termsAcceptance = new DataMarketLicenseTermsAcceptance { }
            };

        /// <summary>
        /// Calls the repository API on the repository host at port 4242 with the client
        /// certificate. It returns default, null for class types, when there is no client
        /// certificate or when sending or reading fails. Errors while building the request are
        /// rethrown wrapped instead.
        /// </summary>
        private ResponseType MakeRepositoryAPIRequest<ResponseType>(string apiEndpointUrl)
        {
            HttpWebRequest request;
            try
            {
                var clientCert = CertificateHandler.FindClientCertificate();
                if (clientCert == null)
                {
                    return default(ResponseType);
                }

                // One xrfKey variable feeds both the query parameter and the header, so the two
                // carry the same value.
                string url = "https://{0}:4242{1}?xrfkey={2}";
                string xrfKey = "0123456789abcdef";
                request = (HttpWebRequest)WebRequest.Create(string.Format(url, CertificateHandler.GetRepositoryHostName(), apiEndpointUrl, xrfKey));
                request.Method = "GET";
                request.Accept = "application/json";
                request.Headers.Add("X-Garvovex-xrfkey", xrfKey);
                request.ClientCertificates.Add(clientCert);
            }
            catch (Exception e)
            {
                throw new Exception($"Error creating Repository API request: {e.Message}", e);
            }

            HttpWebResponse httpResponse;
            try
            {
                // Adds a fixed internal service user header; it sits inside this try, so a failure
                // here is logged rather than thrown.
                request.Headers.Add("X-Garvovex-User", "UserDirectory=internal;UserId=sa_repository");

                // A non-success HTTP status makes GetResponse throw a WebException, which also
                // ends in the logged default below.
                httpResponse = (HttpWebResponse)request.GetResponse();
            }
            catch (Exception e)
            {
                LoggingService.GetLog().Error("Error getting/handling Repository API response", e);
                return default(ResponseType);
            }

            Stream responseStream = httpResponse.GetResponseStream();

            // The whole body is read and deserialized with Json.NET onto the target type's
            // properties by name.
            var data = JsonConvert.DeserializeObject<ResponseType>(new StreamReader(responseStream).ReadToEnd());

            return data;
        }

        /// <summary>
        /// Supplies only the serial that GetDataMarketLicenseInfo copies onto the license details.
        /// </summary>
        private SenseLicenseDetails GetSenseLicenseDetails()
            => MakeRepositoryAPIRequest<SenseLicenseDetails>("/qrs/license");
    }
}
