/*
 * Wraps the Salesforce SOAP partner API and the asynchronous Bulk API behind one object that logs
 * in first and then serves metadata, queries and bulk job calls. Login, by username and password
 * or by an OAuth access token, fills the session header, the SOAP endpoint, the host base and the
 * API version that later calls read, so it must run before them. Describe calls go through a WCF
 * channel, or in bulk mode through hand-built SOAP envelopes posted by DoRESTSOAPCall. Bulk
 * requests go through GetBulkApiResponse, which retries and buffers each response. The bulk
 * methods share one current job id for creating a job, adding a batch, polling status, listing and
 * reading CSV results, and closing the job.
 */
using System.Xml.Serialization;
using Garvovex.Connectors.SFDC.DataContracts;
using System.Net;
using System.IO;
using System.IO.Compression;
using System.Net.Http;
using System.ServiceModel;
using System.Collections.Generic;
using System.Xml;
using System.Configuration;
using System;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using Garvovex.Connectors.SFDC.Logging;
using Garvovex.Connectors.SDK.Common.OAuth;
using Garvovex.Connectors.SFDC.JSON.OAuth;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SFDC.Utilities;

namespace Garvovex.Connectors.SFDC.Core
{
    /// <summary>
    /// Holds per-connection state for one logged-in session. Its bulk methods all read the single
    /// _jobId field, so starting a second job replaces the id that the first job's calls use.
    /// </summary>
    public class SfdcHelper
    {
        /// <summary>
        /// Guards the status-call interval counter, so that concurrent reads in Auto mode each get
        /// a distinct, increasing value.
        /// </summary>
        private object syncObject = new object();
        /// <summary>
        /// WCF channel set by Login on its non-REST path. The non-bulk describe calls use it, and
        /// Query, QueryAll and QueryMore use it in every mode.
        /// </summary>
        public Soap SfdcService { get; private set; }
        public DescribeGlobalResult AllObjects { get; set; }

        /// <summary>
        /// Request timeout in seconds. DoRESTSOAPCall multiplies it by 1000 for HttpWebRequest, and
        /// Login applies it to every WCF binding timeout.
        /// </summary>
        public int Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <summary>
        /// Must be non-null before any network call, because DoRESTSOAPCall, Login and
        /// GetBulkApiResponse dereference it without a check.
        /// </summary>
        public ProxySettings ProxySettings { get; set; }

        /// <summary>
        /// Session id sent in every SOAP envelope and as the X-SFDC-Session header of every bulk
        /// call. Only the login methods set it.
        /// </summary>
        private SessionHeader _sessionHeader;
        /// <summary>
        /// SOAP endpoint returned by login or derived from OAuth account info. The bulk-mode
        /// describe and query envelopes are posted here.
        /// </summary>
        private string _url;
        private int _timeout;
        private string _apiVersion;
        /// <summary>
        /// Scheme plus host and the API version, both parsed from _url. Together they form each
        /// bulk job URL.
        /// </summary>
        private string _urlbase;
        /// <summary>
        /// Id of the current bulk job. CreateJob sets it, and CloseJob replaces it with the id in
        /// its response.
        /// </summary>
        private string _jobId;
        /// <summary>
        /// Seconds to wait between bulk retries, and the retry limit. Both come from app settings
        /// and default to 10.
        /// </summary>
        private int _sleepTime;
        private int _maxRepeatCount;
        /// <summary>
        /// Passed to every log call. UpdateEngineCallContext replaces it after construction.
        /// </summary>
        private GarvovexView.Qvx.QvxLibrary.EngineCallContext _engineCallContext;
        private bool _isNetCoreApp;
        private readonly SFDCConnectionProperties _connectionProperties;
        public string BatchSize;
        public string ThreadCount;
        /// <summary>
        /// Sent as chunkSize in the Sforce-Enable-PKChunking header when IsBulkChunkMode is true.
        /// </summary>
        public string ChunkSize;
        /// <summary>
        /// Set by the constructor when the mode property equals BULK in any letter case. It
        /// switches the describe calls to the hand-built SOAP path.
        /// </summary>
        public bool IsBulkMode;
        public bool IsBulkChunkMode;
        public string Mode;
        public bool IsPlainQueriesOnly;
        /// <summary>
        /// Raw interval setting: either a number of seconds, or Auto for a wait that grows by one
        /// second with each read.
        /// </summary>
        private string _statusCallsInterval;
        private int _statusCallIntervalCurrent;
        /// <summary>
        /// Decrypts and encrypts tokens and refreshes expired ones.
        /// </summary>
        private readonly IOAuthHelper _oauthService;

        /// <summary>
        /// In Auto mode each read increments the counter and returns it, so successive waits after
        /// a reset last 1, 2, 3 seconds and so on. Otherwise every read returns the fixed value.
        /// Because reading changes state in Auto mode, read it once per wait.
        /// </summary>
        private int StatusCallIntervalCurrent
        {
            get
            {
                lock (syncObject)
                {
                    if (_statusCallsInterval == "Auto")
                    {
                        _statusCallIntervalCurrent = _statusCallIntervalCurrent + 1;
                        return _statusCallIntervalCurrent;
                    }
                    else
                        return _statusCallIntervalCurrent;
                }
            }
            set
            {
                lock (syncObject)
                {
                    _statusCallIntervalCurrent = value;
                }
            }
        }

        /// <summary>
        /// Reads the retry, timeout and status-interval settings. An empty interval behaves like a
        /// fixed zero, so polling does not wait. A non-numeric value other than Auto makes
        /// Int32.Parse throw.
        /// </summary>
        public SfdcHelper(SFDCConnectionProperties connectionProperties, IOAuthHelper oauthService, GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext = null)
        {
            _connectionProperties = connectionProperties;
            _oauthService = oauthService;

            ChannelFactory<Soap> fac = new ChannelFactory<Soap>(new BasicHttpBinding(BasicHttpSecurityMode.Transport), new EndpointAddress(Garvovex.Connectors.SFDC.Properties.Settings.Default.Garvovex_Connectors_Salesforce_SOAPService_SforceService));
            fac.CreateChannel();

            string sleepTimeStr = ConfigurationManager.AppSettings.Get("SleepTime");
            string maxRepeatCountStr = ConfigurationManager.AppSettings.Get("MaxRepeatCount");

            // TryParse leaves 0 on failure, and the fallback then assigns the default. An explicit
            // setting of 0 parses and is kept.
            if (int.TryParse(sleepTimeStr, out _sleepTime) == false)
                _sleepTime = 10;
            if (int.TryParse(maxRepeatCountStr, out _maxRepeatCount) == false)
                _maxRepeatCount = 10;
            // A timeout value that does not parse falls back to 100 seconds.
            if (int.TryParse(_connectionProperties.GetConnectionProperty("timeout").Value, out _timeout) == false)
                _timeout = 100;

            _statusCallsInterval = _connectionProperties.StatusCallsInterval;
            // Auto starts the counter at 0, so the first read returns 1.
            if (String.IsNullOrEmpty(_statusCallsInterval) || _statusCallsInterval == "Auto")
            {
                _statusCallIntervalCurrent = 0;
            }
            else
            {
                _statusCallIntervalCurrent = Int32.Parse(_statusCallsInterval);
            }

            var modeTest = _connectionProperties.GetConnectionProperty("mode").Value;

            IsBulkMode = String.Equals(modeTest, "BULK", StringComparison.InvariantCultureIgnoreCase);
            _engineCallContext = engineCallContext;
        }

        public void UpdateEngineCallContext(GarvovexView.Qvx.QvxLibrary.EngineCallContext engineCallContext)
        {
            _engineCallContext = engineCallContext;
        }

        /// <summary>
        /// Builds a one-line diagnostic of the derived endpoint parts and tuning values. It reports
        /// the configured interval setting rather than the counter, so calling it does not advance
        /// Auto mode.
        /// </summary>
        public string GetHelperParameters()
        {
            return string.Format("_urlbase:{0}, _apiVersion: {1}, IsBulkMode: {2}, IsBulkChunkMode: {3}, BatchSize: {4}, ChunkSize: {5}, ThreadCount: {6}, StatusCallsInterval: {7}, IsPlainQueriesOnly: {8}, _sleepTime: {9}, __maxRepeatCount: {10}, _timeout: {11}",
                                    _urlbase, _apiVersion, IsBulkMode, IsBulkChunkMode, BatchSize, ChunkSize, ThreadCount, _connectionProperties.StatusCallsInterval, IsPlainQueriesOnly, _sleepTime, _maxRepeatCount, _timeout);
        }

        /// <summary>
        /// Posts a SOAP envelope with HttpWebRequest and returns the parsed XML reply. The
        /// bulk-mode login, describe and query calls use it. Failures are logged and rethrown, and
        /// when isLogin is true every failure becomes the generic connection message.
        /// </summary>
        private XmlDocument DoRESTSOAPCall(HttpWebRequest request, string soapMessage, bool isLogin = false)
        {
            // The proxy is set only when a host is configured; otherwise the request keeps its
            // default proxy.
            if(!string.IsNullOrWhiteSpace(this.ProxySettings.Host))
            {
                request.Proxy = this.ProxySettings.GetProxy();
            }
            byte[] bytes = Encoding.UTF8.GetBytes(soapMessage);
            request.Method = "POST";
            request.ContentType = "text/xml, charset=utf-8";
            request.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            // Empty quoted SOAPAction header for the SOAP 1.1 request.
            request.Headers.Add("SOAPAction", "\"\"");
            if (_connectionProperties.Authenticator == AuthenticationMode.OAuth)
            {
                // This sends the decrypted token, as the OAuth session header elsewhere does.
                request.Headers.Add("Authorization", "Bearer " + _oauthService.DecryptToken(_connectionProperties.OAuthEncryptedAccessToken));
            }
            request.ContentLength = bytes.Length;
            // Timeout is in seconds, so 100 becomes 100000 ms for the connect, read/write and
            // continue waits.
            int secondsTimeout = Timeout;
            request.Timeout = secondsTimeout * 1000;
            request.ReadWriteTimeout = secondsTimeout * 1000;
            request.ContinueTimeout = secondsTimeout * 1000;
            // Records whether the body was fully sent, so that only a reply to a complete request
            // is parsed as a SOAP fault.
            bool writeFinished = false;
            HttpWebResponse response = null;
            try
            {
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                }
                writeFinished = true;

                response = (HttpWebResponse)request.GetResponse();
                using (StreamReader sRead = new StreamReader(response.GetResponseStream()))
                using (XmlTextReader textReader = Utilities.Utilities.SetupXmlReader(sRead))
                {
                    // XmlResolver is null so that loading does not resolve external resources.
                    XmlDocument xmlResponse = new XmlDocument { XmlResolver = null };
                    xmlResponse.Load(textReader);
                    return xmlResponse;
                }
            }
            catch (WebException we)
            {
                // An error response that follows a complete write carries a SOAP fault body. Its
                // message is extracted, logged and thrown as a new WebException.
                if (writeFinished && we.Response != null)
                {
                    using (StreamReader sReadEx = new StreamReader(we.Response.GetResponseStream()))
                    using (XmlTextReader readerEx = Utilities.Utilities.SetupXmlReader(sReadEx))
                    {
                        XmlDocument xmlResponseEx = new XmlDocument { XmlResolver = null };
                        try
                        {
                            // A body that is not XML falls back to the generic connection message.
                            xmlResponseEx.Load(readerEx);
                        }
                        catch
                        {
                            SFDCLogger.Error(LocalizationResources.Connection_FailedGenericError, _engineCallContext, we);
                            throw new Exception(LocalizationResources.Connection_FailedGenericError);
                        }
                        // Reads the text of the second child of the first child of the envelope's
                        // first child, chosen by position. The null check covers only a missing
                        // root element, and in that case exMsg is null.
                        string exMsg = xmlResponseEx.DocumentElement?.ChildNodes[0].ChildNodes[0].ChildNodes[1].InnerText;
                        SFDCLogger.Error(exMsg, _engineCallContext, we);
                        throw new WebException(exMsg);
                    }
                }
                // Without a fault body, login errors become the generic message. Other errors
                // rethrow the inner exception, or a plain Exception carrying the WebException text
                // when there is no inner exception.
                SFDCLogger.Error(LocalizationResources.Connection_FailedGenericError, _engineCallContext, we);
                if (isLogin) {
                    throw new Exception(LocalizationResources.Connection_FailedGenericError);
                }
                if (we.InnerException == null) {
                    throw new Exception(we.Message);
                }

                throw we.InnerException;
            }
            catch (Exception e)
            {
                // Reached only by failures that are not WebException. Exceptions thrown inside the
                // handler above do not pass through this one, so nothing is logged twice.
                SFDCLogger.Error(LocalizationResources.Connection_FailedGenericError, _engineCallContext, e);
                if (isLogin) {
                    throw new Exception(LocalizationResources.Connection_FailedGenericError);
                }
                throw;
            }
            finally
            {
                // response is assigned only when GetResponse succeeds, so only the success path
                // closes it here. The error path reads the reply through WebException.Response
                // instead.
                if (response != null)
                {
                    response.Close();
                }
            }
        }

        /// <summary>
        /// Logs in for the REST path. With username and password, it posts a SOAP login and reads
        /// serverUrl and sessionId from the result element. With OAuth, it takes the endpoint from
        /// GetSoapEndPoint and uses the decrypted access token as the session id. Either way it
        /// sets _url, _urlbase, _apiVersion and _sessionHeader.
        /// </summary>
        private void BulkRESTLogin(string user, string password, string url)
        {
            if (_connectionProperties.Authenticator == AuthenticationMode.UserPass)
            {

                string loginsoap = @"<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/"">
<s:Body xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"">
<login xmlns=""urn:partner.soap.sforce.com""><username>{0}</username><password>{1}</password></login></s:Body></s:Envelope>";

                HttpWebRequest requestLogin = (HttpWebRequest)WebRequest.Create(url);
                // User and password are XML-escaped, so characters such as & and < cannot break
                // the envelope.
                loginsoap = string.Format(loginsoap, SecurityElement.Escape(user), SecurityElement.Escape(password));

                XmlDocument xmlResponse = this.DoRESTSOAPCall(requestLogin, loginsoap, true);
                // Walks down to the result element by position through the first child at each
                // level. Children other than serverUrl and sessionId are skipped.
                foreach (XmlNode s in xmlResponse.DocumentElement.ChildNodes[0].ChildNodes[0].ChildNodes[0].ChildNodes)
                {
                    switch (s.Name)
                    {
                        case "serverUrl":
                            _url = s.InnerText;
                            var list = new List<string>();
                            string[] queryArray = _url.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < queryArray.Length; j++)
                            {
                                list.Add(queryArray[j]);
                            }
                            _urlbase = "https://" + list[1];
                            _apiVersion = list[5];
                            break;
                        case "sessionId":
                            _sessionHeader = new SessionHeader { sessionId = s.InnerText };
                            break;
                        default:
                            continue;
                    }
                }
            } else
            {
                // The OAuth partner endpoint is parsed the same way as serverUrl above.
                _url = GetSoapEndPoint(_connectionProperties);
                var list = new List<string>();
                string[] queryArray = _url.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
                for (int j = 0; j < queryArray.Length; j++)
                {
                    list.Add(queryArray[j]);
                }
                _urlbase = "https://" + list[1];
                _apiVersion = list[5];
                _sessionHeader = new SessionHeader { sessionId = _oauthService.DecryptToken(_connectionProperties.OAuthEncryptedAccessToken) };
            }
        }

        /// <summary>
        /// Resolves the SOAP partner endpoint for OAuth. It makes sure a token exists, then fetches
        /// account info from the URL held encrypted in OAuthId. If the token has expired it
        /// refreshes it once and retries. Finally it substitutes the configured ApiVersion for
        /// {version} in the partner URL.
        /// </summary>
        private string GetSoapEndPoint(SFDCConnectionProperties properties)
        {
            // Makes sure an access token and OAuthId exist before they are decrypted below.
            GetSfdcConnectionString(properties, _oauthService);
            AccountInfoResponse accountInfo = null;
            // When the OAuth token has expired, iGarvovex OAuth server needs to refresh the token first (and update
            // the connection string), so it can't be done automatically by the OAuthConnectionHandler.
            // In this case we get an access denied error and need to retry here.
            var requestUrl = OAuthUtilities.DecryptUrl(_oauthService, properties.OAuthId);
            try
            {
                accountInfo = GetRequest<AccountInfoResponse>(requestUrl, _oauthService.DecryptToken(properties.OAuthEncryptedAccessToken));
            }
            catch (OauthTokenExpiredException)
            {
                // The refresh uses the stored server settings with an empty scope. The new token
                // is encrypted back into the connection properties so that later calls reuse it.
                // If the token expires again during the retry, the exception propagates.
                OAuthServer oauthServerSetting = properties.GetOAuthServerSettings();
                oauthServerSetting.RequestScope = string.Empty;
                string newAccessToken = _oauthService.UpdateOAuthToken(properties, oauthServerSetting, true);
                _connectionProperties.OAuthEncryptedAccessToken = _oauthService.EncryptToken(newAccessToken);
                accountInfo = GetRequest<AccountInfoResponse>(requestUrl, newAccessToken);
            }
            // Only the {version} placeholder is replaced; a partner URL without it is returned
            // unchanged.
            return accountInfo.Urls.Partner.Replace("{version}", _connectionProperties.ApiVersion);
        }
        
        /// <summary>
        /// Sends a bearer-authenticated GET and blocks until the reply arrives. Forbidden with a
        /// body of exactly Bad_OAuth_Token raises OauthTokenExpiredException, which GetSoapEndPoint
        /// turns into a refresh. Any other non-200 status is logged with its body and thrown
        /// without it. A 200 reply is parsed as JSON into TResponse.
        /// </summary>
        private TResponse GetRequest<TResponse>(string tokenUrl, string clientBearerToken)
        where TResponse: new()
        {
            HttpResponseMessage response;
            using (var client = new System.Net.Http.HttpClient())
            {
                client.DefaultRequestHeaders.Add("authorization", "Bearer " + clientBearerToken);
                try
                {
                    // .Result blocks the calling thread. Transport failures surface here and are
                    // logged, then rethrown wrapped with their message.
                    response = client.GetAsync(tokenUrl).Result;
                }
                catch(Exception ex)
                {
                    string errorMsg = "Error making GET request " + ex.Message;
                    SFDCLogger.Error(errorMsg, _engineCallContext, ex);
                    throw new Exception(errorMsg, ex);
                }
            }
            using (var readStream = new StreamReader(response.Content.ReadAsStreamAsync().Result))
            {
                string responseString = readStream.ReadToEndAsync().Result;
                if (response.StatusCode == System.Net.HttpStatusCode.Forbidden && "Bad_OAuth_Token".Equals(responseString))
                {
                    throw new OauthTokenExpiredException(clientBearerToken);
                }
                else if (response.StatusCode != System.Net.HttpStatusCode.OK)
                {
                    SFDCLogger.Error($"Request failed with code {response.StatusCode}, response {responseString}", _engineCallContext);
                    throw new HttpRequestException($"Request failed with code {response.StatusCode}.");
                }
                else
                {
                    return JsonUtils.ParseJson<TResponse>(responseString);
                }
            }
        }

        /// <summary>
        /// Sends describeGlobal through DoRESTSOAPCall and deserializes the reply. The result
        /// content is taken by position from under the envelope's second child. It is wrapped in a
        /// DescribeGlobalResult root with the XML schema namespaces so that XmlSerializer can read
        /// it.
        /// </summary>
        private DescribeGlobalResult BulkRestDescribeGlobal()
        {
            string requestsoap = @"<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/""><s:Header><h:SessionHeader xmlns:h=""urn:partner.soap.sforce.com"" xmlns=""urn:partner.soap.sforce.com"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><sessionId>{0}</sessionId></h:SessionHeader></s:Header><s:Body xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><describeGlobal xmlns=""urn:partner.soap.sforce.com""/></s:Body></s:Envelope>";
            HttpWebRequest requestDescribeGlobal = (HttpWebRequest)WebRequest.Create(_url);
            requestsoap = string.Format(requestsoap, _sessionHeader.sessionId);
            XmlDocument xmlResponse = DoRESTSOAPCall(requestDescribeGlobal, requestsoap);
            XmlSerializer serializer = new XmlSerializer(typeof(DescribeGlobalResult));
            using (StringReader rdr = new StringReader("<DescribeGlobalResult xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n " + xmlResponse.DocumentElement.ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml + "</DescribeGlobalResult>"))
            {
                return (DescribeGlobalResult)serializer.Deserialize(rdr);
            }
        }

        /// <summary>
        /// Follows the same flow as BulkRestDescribeGlobal for a single object. Address and
        /// location fields are dropped from the result, as the SOAP path in DescribeSObject also
        /// does.
        /// </summary>
        private DescribeSObjectResult BulkRestDescribeSObject(string objectName)
        {
            string requestsoap = @"<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/""><s:Header><h:SessionHeader xmlns:h=""urn:partner.soap.sforce.com"" xmlns=""urn:partner.soap.sforce.com"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><sessionId>{0}</sessionId></h:SessionHeader></s:Header><s:Body xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><describeSObject xmlns=""urn:partner.soap.sforce.com""><sObjectType>{1}</sObjectType></describeSObject></s:Body></s:Envelope>";
            requestsoap = string.Format(requestsoap, _sessionHeader.sessionId, objectName);
            HttpWebRequest requestDescribeSObject = (HttpWebRequest)WebRequest.Create(_url);
            XmlDocument xmlResponse = DoRESTSOAPCall(requestDescribeSObject, requestsoap);
            XmlSerializer serializer = new XmlSerializer(typeof(DescribeSObjectResult));
            using (StringReader rdr = new StringReader("<DescribeSObjectResult xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n " + xmlResponse.DocumentElement.ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml + "</DescribeSObjectResult>"))
            {
                DescribeSObjectResult description = (DescribeSObjectResult)serializer.Deserialize(rdr);
                description.fields =
                    description.fields.Where(f => f.type != fieldType.address && f.type != fieldType.location).ToArray();
                return description;
            }
        }

        /// <summary>
        /// Runs a query through a hand-built envelope posted by DoRESTSOAPCall, and unwraps the
        /// reply into QueryResult the same way the describe calls do.
        /// </summary>
        private QueryResult BulkRestQuery(string query)
        {
            string requestsoap = @"<s:Envelope xmlns:s=""http://schemas.xmlsoap.org/soap/envelope/""><s:Header><h:SessionHeader xmlns:h=""urn:partner.soap.sforce.com"" xmlns=""urn:partner.soap.sforce.com"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""><sessionId>{0}</sessionId></h:SessionHeader></s:Header><s:Body xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xmlns:xsd=""http://www.w3.org/2001/XMLSchema""><query xmlns=""urn:partner.soap.sforce.com""><queryString>{1}</queryString></query ></s:Body></s:Envelope>";
            // The query text is XML-escaped, because a query containing < or & would otherwise
            // break the envelope.
            requestsoap = string.Format(requestsoap, _sessionHeader.sessionId, SecurityElement.Escape(query));
            HttpWebRequest requestQuery = (HttpWebRequest)WebRequest.Create(_url);
            XmlDocument xmlResponse = DoRESTSOAPCall(requestQuery, requestsoap);
            XmlSerializer serializer = new XmlSerializer(typeof(QueryResult));
            using (StringReader rdr = new StringReader("<QueryResult xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"urn: partner.soap.sforce.com\"  xmlns:sf=\"urn: sobject.partner.soap.sforce.com\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n " + xmlResponse.DocumentElement.ChildNodes[1].ChildNodes[0].ChildNodes[0].InnerXml + "</QueryResult>"))
            {
                return (QueryResult)serializer.Deserialize(rdr);
            }
        }

        /// <summary>
        /// Logs in and prepares the SOAP channel. The REST login runs instead only when both
        /// IsBulkMode and _isNetCoreApp are true. Otherwise, a first channel to the given URL
        /// performs the login, and a second channel is built against the returned endpoint for all
        /// later calls.
        /// </summary>
        public void Login(string user, string password, string url)
        {
            if (IsBulkMode && _isNetCoreApp)
            {
                this.BulkRESTLogin(user, password, url);
                return;
            }
            // Every WCF timeout uses Timeout seconds. The message size cap is raised to
            // int.MaxValue so that large describe and query replies are accepted.
            var binding = new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                MaxReceivedMessageSize = int.MaxValue,
                OpenTimeout = TimeSpan.FromSeconds(Timeout),
                SendTimeout = TimeSpan.FromSeconds(Timeout),
                CloseTimeout = TimeSpan.FromSeconds(Timeout),
                ReceiveTimeout = TimeSpan.FromSeconds(Timeout),
            };
            if(!string.IsNullOrWhiteSpace(this.ProxySettings.Host))
            {
                var proxy = this.ProxySettings.GetProxy();
                // DefaultWebProxy is process-wide, so this also changes the proxy for every other
                // WebRequest user in the process. With no host configured, it is cleared to null.
                WebRequest.DefaultWebProxy = proxy;
                binding.UseDefaultWebProxy = true;
            }
            else
            {
                WebRequest.DefaultWebProxy = null;
                binding.UseDefaultWebProxy = false;
            }
            ChannelFactory<Soap> fac = new ChannelFactory<Soap>(binding, new EndpointAddress(url));
            SfdcService = fac.CreateChannel();
            if (_connectionProperties.Authenticator == AuthenticationMode.UserPass)
            {
                loginRequest request = new loginRequest();
                request.username = user;
                request.password = password;
                // The login reply supplies the endpoint and session id that every later call uses.
                var loginResult = SfdcService.login(request).result;
                _url = loginResult.serverUrl;
                _sessionHeader = new SessionHeader
                                 {
                                     sessionId = loginResult.sessionId
                                 };
            }
            else // OAuth authentication
            {
                _url = GetSoapEndPoint(_connectionProperties);
                _sessionHeader = new SessionHeader
                {
                    sessionId = _oauthService.DecryptToken(_connectionProperties.OAuthEncryptedAccessToken)
                };
            }
            // Rebuilds the channel against _url, so later calls reach the endpoint from login
            // rather than the login URL.
            fac = new ChannelFactory<Soap>(binding, new EndpointAddress(_url));
            SfdcService = fac.CreateChannel();
            var list = new List<string>();
            // Uses the same split as BulkRESTLogin: index 1 is the host and index 5 the API
            // version, which the bulk job URLs need.
            string[] queryArray = _url.Split(new string[] { "/" }, StringSplitOptions.RemoveEmptyEntries);
            for (int j = 0; j < queryArray.Length; j++)
            {
                list.Add(queryArray[j]);
            }
            _urlbase = "https://" + list[1];
            _apiVersion = list[5];
            SFDCLogger.Info("Login succeeded. Destination endpoint: " + _url, _engineCallContext);
        }

        /// <summary>
        /// Uses the REST-posted envelope in bulk mode and the WCF channel otherwise. Any failure is
        /// logged and rethrown unchanged.
        /// </summary>
        public DescribeGlobalResult DescribeGlobal()
        {
            try
            {
                if (IsBulkMode)
                {
                    return BulkRestDescribeGlobal();
                }
                else
                {
                    describeGlobalRequest request = new describeGlobalRequest();
                    request.SessionHeader = _sessionHeader;
                    return SfdcService.describeGlobal(request).result;
                }
            }
            catch (Exception ex)
            {
                SFDCLogger.Error(ex.Message, _engineCallContext, ex);
                throw;
            }
        }

        /// <summary>
        /// Branches the same way as DescribeGlobal, but only a WebException is logged here; other
        /// exceptions pass through unlogged.
        /// </summary>
        public DescribeSObjectResult DescribeSObject(string table)
        {
            try
            {
                if (IsBulkMode)
                {
                    return BulkRestDescribeSObject(table);
                }
                else
                {
                    describeSObjectRequest request = new describeSObjectRequest();
                    request.SessionHeader = _sessionHeader;
                    request.sObjectType = table;
                    DescribeSObjectResult description =
                        SfdcService.describeSObject(request).result;
                    // Drops fields whose soapType prints as tnsaddress or tnslocation, the same
                    // address and location types removed on the bulk path.
                    description.fields =
                        description.fields.Where(x => x.soapType.ToString() != "tnsaddress"
                                             && x.soapType.ToString() != "tnslocation")
                                  .ToArray();
                    return description;
                }
            }
            catch (WebException ex)
            {
                SFDCLogger.Error(ex.Message, _engineCallContext, ex);
                throw;
            }
        }

        /// <summary>
        /// Runs a query on the WCF channel in every mode, including bulk mode.
        /// </summary>
        public QueryResult Query(string query)
        {
            QueryResult QueryResult = null;
            try
            {
                queryRequest request = new queryRequest();
                request.SessionHeader = _sessionHeader;
                request.queryString = query;
                QueryResult =
                    SfdcService.query(request).result;
            }
            catch (WebException ex)
            {
                SFDCLogger.Error(ex.Message, _engineCallContext, ex);
                throw;
            }
            return QueryResult;
        }

        /// <summary>
        /// Works like Query but sends queryAll on the same channel.
        /// </summary>
        public QueryResult QueryAll(string query)
        {
            QueryResult QueryResult = null;
            try
            {
                queryAllRequest request = new queryAllRequest();
                request.SessionHeader = _sessionHeader;
                request.queryString = query;
                QueryResult =
                    SfdcService.queryAll(request).result;
            }
            catch (WebException ex)
            {
                SFDCLogger.Error(ex.Message, _engineCallContext, ex);
                throw;
            }
            return QueryResult;
        }

        /// <summary>
        /// Continues a query from a locator string. The null default sends no locator.
        /// </summary>
        public QueryResult QueryMore(string queryLocator = null)
        {
            QueryResult QueryResult = null;
            try
            {
                queryMoreRequest request = new queryMoreRequest();
                request.SessionHeader = _sessionHeader;
                request.queryLocator = queryLocator;
                QueryResult =
                    SfdcService.queryMore(request).result;
            }
            catch (WebException ex)
            {
                SFDCLogger.Error(ex.Message, _engineCallContext, ex);
                throw;
            }
            return QueryResult;
        }

        /// <summary>
        /// Sends one Bulk API request with retries and returns the whole response body in a
        /// MemoryStream positioned at 0, which the caller owns. With the default limit of 10, it
        /// makes up to 11 attempts and waits _sleepTime seconds between them.
        /// </summary>
        public Stream GetBulkApiResponse(string method, string url, string data = null, bool compressed = false, CancellationToken cancellationToken = default)
        {
            var currIter = 0;

            while (currIter <= _maxRepeatCount && !cancellationToken.IsCancellationRequested)
            {
                var request = WebRequest.Create(url) as HttpWebRequest;
                // Each attempt builds a fresh request, because an HttpWebRequest can be sent only
                // once.
                request.Proxy = this.ProxySettings.GetProxy();
                request.ConnectionGroupName = GetConnectionGroupName(request.Proxy as WebProxy);
                request.Method = method;
                request.ContentType = "text/csv; charset=UTF-8";
                // The session id from login authenticates every bulk call through this header.
                request.Headers.Add("X-SFDC-Session", _sessionHeader.sessionId);
                if (compressed)
                    request.Headers.Add("Accept-Encoding", "gzip");
                if (IsBulkChunkMode)
                    request.Headers.Add("Sforce-Enable-PKChunking", $"chunkSize={ChunkSize}");

                // A body is written only for a POST with data; GET calls send none.
                if (method == "POST" && data != null)
                {
                    StreamWriter oWriter = new StreamWriter(request.GetRequestStream());
                    try
                    {
                        oWriter.Write(data);
                    }
                    finally
                    {
                        oWriter.Close();
                        oWriter = null;
                    }
                }
                try
                {
                    using (var response = request.GetResponse())
                    {
                        // The body is copied into memory before the response is disposed, so the
                        // caller can read it after the connection is released.
                        var ms = new MemoryStream();
                        var stream = response.GetResponseStream();
                        if (stream != null)
                        {
                            stream.CopyTo(ms);
                        }
                        ms.Seek(0, SeekOrigin.Begin);
                        stream.Dispose();
                        return ms;
                    }
                }
                catch (Exception e)
                {
                    // Trace with a limit of 10: failures 1 to 10 sleep and retry, and failure 11
                    // makes currIter 11 and rethrows.
                    currIter++;

                    var webException = e as WebException;

                    SFDCLogger.Error(
                        $"{string.Format("GetBulkAPI response failed with exception: {0}; METHOD:{1}; URL:{2}; COMPRESSED:{3}; status: {4}", e.GetBaseException().Message, method, url, compressed, webException?.Status)}", 
                        _engineCallContext, e);

                    // After cancellation, the loop condition ends retrying without a sleep.
                    if (cancellationToken.IsCancellationRequested) continue;

                    //If api fails because of network etc. we will wait for _sleepTime seconds and make attempt to connect again.
                    if (currIter <= _maxRepeatCount)
                    {
                        SFDCLogger.Debug($"Repeating, attempt {currIter} of {_maxRepeatCount}", _engineCallContext);
                        Thread.Sleep(_sleepTime * 1000);
                    }
                    //If api fails more than _maxRepeatCount times we will rethrow the exception.
                    else
                    {
                        SFDCLogger.Error("Network problems,all reconnect attempts are failed", _engineCallContext, e);
                        throw;
                    }
                }
            }

            // Reached after cancellation. When _maxRepeatCount is negative and nothing is
            // cancelled, no attempt runs and the InvalidOperationException below is thrown.
            if (cancellationToken.IsCancellationRequested) throw new Exception("Cancelled");

            throw new InvalidOperationException();

        }

        /// <summary>
        /// Creates a CSV query job for the object type and stores its id in _jobId, which every
        /// later job and batch URL uses. The id is cleared first, so a failed call leaves no
        /// earlier id behind. Returns whether an id came back.
        /// </summary>
        public bool CreateJob(string objectType)
        {
            _jobId = "";

            var method = "POST";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job";

            string requestPayload = "<?xml version='1.0' encoding='UTF-8'?>" +
                "<jobInfo xmlns='http://www.force.com/2009/06/asyncapi/dataload'>" +
                "    <operation>query</operation>" +
                "    <object>" + objectType + "</object>" +
                "    <contentType>CSV</contentType>" +
                "</jobInfo>";

            XmlDocument query = new XmlDocument { XmlResolver = null };
            using (StreamReader sReader = new StreamReader(GetBulkApiResponse(method, url, requestPayload)))
            using (var textReader = Utilities.Utilities.SetupXmlReader(sReader))
            {
                query.Load(textReader);
                // Takes the first element named id in the reply; if there is none, the id is empty
                // and the method returns false.
                _jobId = query.GetElementsByTagName("id").Count > 0
                             ? query.GetElementsByTagName("id")[0].InnerText
                             : String.Empty;
                return _jobId != String.Empty;
            }
        }

        /// <summary>
        /// Sends state Closed for the current job. _jobId is then overwritten with the id in the
        /// reply, or emptied if the reply has none.
        /// </summary>
        public bool CloseJob()
        {
            var method = "POST";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}";

            string requestPayload = "<?xml version='1.0' encoding='UTF-8'?><jobInfo xmlns='http://www.force.com/2009/06/asyncapi/dataload'>    <state>Closed</state></jobInfo>";

            XmlDocument query = new XmlDocument { XmlResolver = null };
            using (StreamReader sReader = new StreamReader(GetBulkApiResponse(method, url, requestPayload)))
            using (var textReader = Utilities.Utilities.SetupXmlReader(sReader))
            {
                query.Load(textReader);
                _jobId = query.GetElementsByTagName("id").Count > 0
                             ? query.GetElementsByTagName("id")[0].InnerText
                             : String.Empty;
                return _jobId != String.Empty;
            }
        }

        /// <summary>
        /// Posts the query text as the body of a new batch in the current job; GetBulkApiResponse
        /// labels it text/csv. The reply is reparsed from InnerXml into BatchStatus, and the token
        /// can stop the retries.
        /// </summary>
        public BatchStatus CreateBulkQuery(string query, CancellationToken cancellationToken = default)
        {
            var method = "POST";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}/batch";

            XmlDocument queryResult = new XmlDocument { XmlResolver = null };
                
            using (StreamReader sReader = new StreamReader(GetBulkApiResponse(method, url, query, false, cancellationToken)))
            using (var textReader = Utilities.Utilities.SetupXmlReader(sReader))
            {
                queryResult.Load(textReader);
                return DeserializeFromXml<BatchStatus>(queryResult.InnerXml);
            }
        }

        /// <summary>
        /// Lists the batches of the current job and deserializes them into BatchInfo.
        /// </summary>
        public BatchInfo CheckJob()
        {
            var method = "GET";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}/batch";

            XmlDocument query = new XmlDocument { XmlResolver = null };
            using (StreamReader sReader = new StreamReader(GetBulkApiResponse(method, url)))
            using (var textReader = Utilities.Utilities.SetupXmlReader(sReader))
            {
                query.Load(textReader);
                return DeserializeFromXml<BatchInfo>(query.InnerXml);
            }
        }

        /// <summary>
        /// Waits the status interval before asking for one batch's state. In Auto mode, each call
        /// after a reset waits one second longer than the last: 1, 2, 3 seconds. The buffered
        /// stream is deserialized directly.
        /// </summary>
        public BatchStatus CheckBatchStatus(string batchId)
        {
            System.Threading.Thread.Sleep(StatusCallIntervalCurrent * 1000);

            var method = "GET";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}/batch/{batchId}";

            XmlSerializer serializer = new XmlSerializer(typeof(BatchStatus));
            BatchStatus result = (BatchStatus)serializer.Deserialize(GetBulkApiResponse(method, url));
            return result;
        }

        /// <summary>
        /// Waits the same way as CheckBatchStatus, then fetches the current job's JobInfo. Both
        /// methods advance the same Auto counter.
        /// </summary>
        public JobInfo CheckJobStatus()
        {
            System.Threading.Thread.Sleep(StatusCallIntervalCurrent * 1000);

            var method = "GET";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}";

            XmlSerializer serializer = new XmlSerializer(typeof(JobInfo));
            JobInfo result = (JobInfo)serializer.Deserialize(GetBulkApiResponse(method, url));
            return result;
        }

        /// <summary>
        /// Fetches the gzip-compressed result list for a batch and returns the text of each result
        /// element in document order. These are the ids that GetResultData takes.
        /// </summary>
        public List<string> GetBatchResults(string batchId)
        {
            var method = "GET";
            var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}/batch/{batchId}/result";

            XmlDocument reader = new XmlDocument();


            using (var gZ = new GZipStream(GetBulkApiResponse(method, url, null, true), CompressionMode.Decompress))
            using (StreamReader sReader = new StreamReader(gZ))
            using (var textReader = Utilities.Utilities.SetupXmlReader(sReader))
            {
                reader.Load(textReader);
            }

            List<string> resultsIdList = new List<string>();
            for (int i = 0; i < reader.GetElementsByTagName("result").Count; i++)
            {
                resultsIdList.Add(reader.GetElementsByTagName("result")[i].InnerText);
            }
            return resultsIdList;
        }

        /// <summary>
        /// Groups connections by proxy user, password and address, so requests made with different
        /// proxy credentials do not share pooled connections. With no WebProxy, the address part is
        /// empty.
        /// </summary>
        private string GetConnectionGroupName(WebProxy proxy)
        {
            return $"{this.ProxySettings.UserId}:{this.ProxySettings.Password}@{(proxy == null ? string.Empty : proxy.Address.ToString())}";
        }

        /// <summary>
        /// Lazy iterator: no request is made until enumeration starts, and then each result id is
        /// downloaded, unzipped and read in turn. The first row of each result is read and
        /// discarded as the CSV header, so only data rows are yielded, each as a new field list.
        /// </summary>
        public IEnumerable<CsvRow> GetResultData(string batchId, List<string> results)
        {
            foreach (string resultId in results)
            {
                var method = "GET";
                var url = $"{_urlbase}/services/async/{_apiVersion}/job/{_jobId}/batch/{batchId}/result/{resultId}";

                // leaveOpen is true, so disposing the GZipStream does not dispose the buffered
                // MemoryStream.
                using (var gZ = new GZipStream(GetBulkApiResponse(method, url, null, true), CompressionMode.Decompress, true))
                using (TextReader tr = new StreamReader(gZ))
                using (CsvReader c = new CsvReader(tr, ',', '"'))
                {
                    c.ReadRow();
                    string[] row;
                    while ((row = c.ReadRow()) != null)
                    {
                        yield return new CsvRow() { Fields = row.ToList() };
                    }
                }
            }
        }

        /// <summary>
        /// Reads a string with a generic XmlSerializer. The root element must match what T expects,
        /// or Deserialize throws InvalidOperationException.
        /// </summary>
        public T DeserializeFromXml<T>(string xml)
        {
            T fr;
            XmlSerializer serializer = new XmlSerializer(typeof(T));
            using (TextReader rdr = new StringReader(xml))
            {
                fr = (T)serializer.Deserialize(rdr);
            }
            return fr;
        }

        /// <summary>
        /// Restarts the Auto wait sequence at 0, so the next read returns 1. A fixed interval is
        /// left unchanged.
        /// </summary>
        public void ResetStatusCallInterval()
        {
            lock (syncObject)
            {
                if (_statusCallsInterval == "Auto")
                {
                    _statusCallIntervalCurrent = 0;
                }
            }
        }
        /// <summary>
        /// Sleeps for the current interval. In Auto mode it also advances the counter, just as the
        /// status checks do.
        /// </summary>
        public void WaitStatusCallInterval()
        {
            System.Threading.Thread.Sleep(StatusCallIntervalCurrent * 1000);
        }
        /// <summary>
        /// Requests an OAuth token only when the encrypted access token or the OAuthId is empty,
        /// using the server settings with an empty scope. It then returns the properties as a
        /// source connection string. Any failure in the token step is rethrown as a plain Exception
        /// that carries only the original message.
        /// </summary>
        internal static string GetSfdcConnectionString(SFDCConnectionProperties sfdcConnectionProperties, IOAuthHelper oauthService)
        {
            try
            {
                // Update the connection properties to use an OAuth token instead of a RefreshToken
                OAuthServer oauthServerSetting = sfdcConnectionProperties.GetOAuthServerSettings();
                oauthServerSetting.RequestScope = string.Empty;

                if (string.IsNullOrEmpty(sfdcConnectionProperties.OAuthEncryptedAccessToken) || string.IsNullOrEmpty(sfdcConnectionProperties.OAuthId))
                {
                    oauthService.UpdateOAuthToken(sfdcConnectionProperties, oauthServerSetting);
                }
            }
            catch (Exception oauthEx)
            {
                throw new Exception($"Unable to construct SFDC connection string: {oauthEx.Message}");
            }

            return sfdcConnectionProperties.ToSourceConnectionString();
        }
    }
}
