/*
 * Serves one HTTP request against an installed connector: it returns a status page when no
 * connector wrapper is given, and otherwise handles a table request, a cache-clear request or a
 * request driven by a file of parameter rows. ProcessHttpRequest parses the query string and
 * gathers request details into one AdditionalInfo, which goes into every log entry. Raw tables go
 * straight to the connector. Standard tables get a WebTableWriter in the chosen format and are
 * dispatched once, once per parameter row, in parallel or as a single batch. The writer's Start
 * comes before dispatch and Finish after it, and the shared DummyProgress is marked cancelled at
 * the end whatever the outcome. Failures are logged and turned into an XML log entry, which
 * WriteLatestErrorToResponseAndStorage writes back as HTML or plain text with error headers.
 */
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Qwc;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Parameters;
using APIConnectorEngine.Dalnebex.Settings;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    /// <summary>
    /// Implements IProcessHttpTableRequest; the only state kept between requests is the logger, so
    /// every request builds its own writer, progress object and log details.
    /// </summary>
    public class QwcWebServer : IProcessHttpTableRequest
    {
        /// <summary>
        /// Status code set on every error response, and also when an HttpListenerException escapes
        /// the request handling.
        /// </summary>
        private const int HttpCodeForError = 500;

        readonly IQwcLogger _logger;

        public QwcWebServer(IQwcLogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Writes the whole response through reqAndResp and does not rethrow. Every failure after
        /// the status branch is logged and turned into an error body, except an
        /// HttpListenerException escaping the outer try, which only sets the status code.
        /// additionalProcessHttpRequestCfg is only passed on to the table writers.
        /// </summary>
        public void ProcessHttpRequest(IInstalledConnectors installedConnectors, IWebRequestAndResponse reqAndResp, IAPIConnectorWrapper wrapper, AdditionalProcessHttpRequestCfg additionalProcessHttpRequestCfg)
        {
            // One progress object is shared by every RequestPackage built below and is marked
            // cancelled in the finally block.
            var progress = new DummyProgress();

            //header caching
            reqAndResp.AddCustomResponseHeader("Cache-Control", "no-cache, no-store, must-revalidate");
            // Together with Cache-Control, these headers stop clients and proxies from reusing a
            // response, so each reload reaches the connector again.
            reqAndResp.AddCustomResponseHeader("Pragma", "no-cache");
            reqAndResp.AddCustomResponseHeader("Expires", "0");
            // Reports the running engine version in a product-specific header on every response,
            // including error and status responses.
            reqAndResp.AddCustomResponseHeader(CONSTS.ProductNameNoSpaces + "-Engine-Version", GeneralHelpers.GetEngineVersion().ToString());

            // Plain text is the default content type; the status, raw, writer and error paths may
            // replace it later.
            reqAndResp.ContentType = "text/plain;";
            var q = new NameValueCollection();
            // Parameter lookups such as q["table"] use this collection, and the Sync path passes
            // the same instance to the connector on every row.
            q = System.Web.HttpUtility.ParseQueryString(reqAndResp.Query);

            //log query string
            var add = new AdditionalInfo()
                .Add(AdditionalInfo.KEY_REQUEST_START, DateTime.Now.EXT_ToStringInvariant(CONSTS.FormatStrings.DATE_TIME_FORMAT_STRING));
            // The URL goes through CensorCommonSensitiveUrlParams before it enters the log
            // details, so the raw URL itself is not logged here.
            string requestUrlDecoded = reqAndResp.Url;
            requestUrlDecoded = StringHelpers.CensorCommonSensitiveUrlParams(requestUrlDecoded);
            add.Add(AdditionalInfo.KEY_REQUEST_URL_DECODED, requestUrlDecoded);

            // With no wrapper there is no connector to ask, so the status provider answers for all
            // installed connectors and the method returns.
            if (wrapper == null)
            {
                try
                {
                    var sp = new QwcStatusProvider(_logger);
                    var statusResponse = sp.GetResponse(installedConnectors, q);
                    // The content type is "text/" followed by the response format, so an html
                    // status gets text/html and is wrapped in a minimal body.
                    reqAndResp.ContentType = "text/" + statusResponse.Format;
                    if (statusResponse.Format == QwcStatusProvider.eStatusResponseFormat.html)
                        reqAndResp.WriteString("<html><body style='font-family:verdana;font-size:12px'>");
                    reqAndResp.WriteString(statusResponse.Response);
                    if (statusResponse.Format == QwcStatusProvider.eStatusResponseFormat.html)
                        reqAndResp.WriteString("</body></html>");
                }
                catch (System.Net.HttpListenerException e)
                {
                    // A broken client connection while writing the status page is logged only; the
                    // status branch returns either way.
                    _logger.Error(this, e, "Error sending status output", add);
                }
                return;
            }

            var loadAccessToken = q[CONSTS.ReservedParameterNames.loadAccessToken];
            // The load access token is only added to the log details when the query carries a
            // non-empty value.
            if (!string.IsNullOrEmpty(loadAccessToken))
            {
                add.Add(AdditionalInfo.KEY_LOAD_ACCESS_TOKEN, loadAccessToken);
            }

            var conn = wrapper.Connector;
            // Thrown before the outer try, so this exception leaves the method instead of becoming
            // an error response.
            if (conn == null)
                throw new QwcException("Connector for IAPIConnector is null.");
            var connId = conn.ConnectorId;

            add.Add(AdditionalInfo.KEY_CONNECTOR_ID, connId);

            // Takes the first non-empty match of the application id parameter or "qvAppId", for
            // logging and for every AdditionalRequestInfo.
            var appidOrQVappid = q.EXT_FirstMatch(CONSTS.ReservedParameterNames.appID, "qvAppId");
            add.Add(AdditionalInfo.KEY_APPID, appidOrQVappid);
            try
            {
                var tableName = q[CONSTS.ReservedParameterNames.table];
                var clearCache = q[CONSTS.ReservedParameterNames.clearcache];
                // A request needs a table name or a clear-cache flag; with neither, an error page
                // is written and nothing reaches the connector.
                if (tableName == null && clearCache == null)
                {
                    _logger.Error(this, null, "No " + CONSTS.ReservedParameterNames.table + " or " + CONSTS.ReservedParameterNames.clearcache +
                                              " parameter found.", add);

                    var xml = XmlLogEntry.GetXmlVersionOfLog(eLogLevel.ERROR, this, "No table or command requested.", null, additionalInfo: add);
                    WriteLatestErrorToResponseAndStorage(xml, reqAndResp);
                    return;
                }

                // tableName may be null here when only the clear-cache flag is given; that case
                // returns before tableName is used further.
                add.Add(AdditionalInfo.KEY_TABLE, tableName);

                // Any clearcache parameter ends the request after this block. Only the value
                // "true", compared case-insensitively, clears anything; other values return an
                // empty body.
                if (clearCache != null)
                {
                    if (string.Compare(clearCache, "true", true) == 0)
                    {
                        // The result is a one-row CSV table with result, search pattern and
                        // deleted-item columns, built the same way for success and error.
                        using (DataTable dt = new DataTable())
                        {
                            dt.Columns.Add(CONSTS.ProductNameNoSpaces + "_ClearCache_Result");
                            dt.Columns.Add(CONSTS.ProductNameNoSpaces + "_ClearCache_SearchPattern");
                            dt.Columns.Add(CONSTS.ProductNameNoSpaces + "_ClearCache_NoItemsDeleted");

                            string searchPattern = q[CONSTS.ReservedParameterNames.clearcache_searchPattern];
                            try
                            {
                                int deletedItems = -1;
                                var cache = wrapper.ConnectorServices.Cache;
                                // With a search pattern, only matching entries are cleared and the
                                // count returned by ClearCache is reported. With no pattern, the
                                // whole cache is cleared and "All" is reported in place of a
                                // count.
                                if (!string.IsNullOrEmpty(searchPattern))
                                {
                                    if (cache != null)
                                    {
                                        deletedItems = wrapper.ConnectorServices.Cache.ClearCache(searchPattern, TimeSpan.Zero);
                                        dt.Rows.Add("Success", searchPattern, deletedItems);
                                    }
                                    else
                                    {
                                        dt.Rows.Add("Error - No Cache available.", "", 0);
                                    }
                                }
                                else
                                {
                                    if (cache != null)
                                    {
                                        wrapper.ConnectorServices.Cache.ClearCache();
                                        dt.Rows.Add("Success", "", "All");
                                    }
                                    else
                                    {
                                        dt.Rows.Add("Error - No Cache available.", "", "All");
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Cache errors are reported inside the CSV body rather than as an
                                // error response.
                                dt.Rows.Add("Error: " + e.Message, "");
                            }
                            reqAndResp.WriteString(QwcHelpers.ConvertToCsv(dt, true));
                        }
                    }

                    return;
                }

                // Reached only with a non-null tableName. Names are compared case-insensitively,
                // so "Orders" matches "orders". No match leaves tableDefinition null, and more
                // than one match makes SingleOrDefault throw, which the outer catch reports.
                var tableDefinition = conn.GetTableSet().TablesAndLinkedTables.SingleOrDefault(t => t.Name.ToLower() == tableName.ToLower());

                // Declared outside the inner try so the HttpListenerException handler can inspect
                // how many table writes happened.
                var tableWriter = default(WebTableWriter);
                eRequestType requestType = default(eRequestType);


                // Empty unless one of the processParams parameters is given; it holds the local
                // path or web URL of the parameter file.
                var paramsPath = "";



                try
                {

                    // An unknown table is treated as not raw and goes through the standard path.
                    var isRaw = (tableDefinition != null ? tableDefinition.IsRaw : false);

                    add.Add(AdditionalInfo.KEY_REQUEST_ISRAW, isRaw);
                    AdditionalRequestInfo arInfo = null;
                    RequestPackage rp;

                    // Raw tables skip format parsing, request type selection and the writer's
                    // Start and Finish; the connector gets the query and a raw-format writer
                    // directly.
                    if (isRaw)
                    {
                        arInfo = new AdditionalRequestInfo(appidOrQVappid, eRequestType.Unset, reqAndResp.UserHostAddress, eResponseFormat.raw, null);
                        tableWriter = new WebTableWriter(connId, tableName, reqAndResp, eResponseFormat.raw, _logger, additionalProcessHttpRequestCfg);
                        rp = new RequestPackage(tableName, eEnvironment.Desktop, false, q, tableWriter, progress, arInfo);
                        conn.OnRequestTable(rp, null);

                    }
                    else
                    {

                        // standard code

                        var format = CONSTS.DEFAULT_RESPONSE_FORMAT;
                        // With no format parameter, CONSTS.DEFAULT_RESPONSE_FORMAT is kept. A
                        // given value must match one of six names through EXT_AreSameLetters, or a
                        // QwcException ends the request with an error response.
                        var formatString = q[CONSTS.ReservedParameterNames.format];
                        if (!string.IsNullOrEmpty(formatString))
                        {
                            if (formatString.EXT_AreSameLetters("qvx"))
                            {
                                format = eResponseFormat.QVX;
                            }
                            else if (formatString.EXT_AreSameLetters("html"))
                            {
                                format = eResponseFormat.HTML;
                            }
                            else if (formatString.EXT_AreSameLetters("tsv"))
                            {
                                format = eResponseFormat.TSV;
                            }
                            else if (formatString.EXT_AreSameLetters("csv"))
                            {
                                format = eResponseFormat.CSV;
                            }
                            else if (formatString.EXT_AreSameLetters("xml"))
                            {
                                format = eResponseFormat.Xml;
                            }
                            else if (formatString.EXT_AreSameLetters("json"))
                            {
                                format = eResponseFormat.JSON;
                            }
                            else
                            {
                                throw new QwcException("Unsupported format (" + formatString + ").");
                            }
                        }
                        add.Add(AdditionalInfo.KEY_REQUEST_FORMAT, format.ToString());



                        //check if it parameter request for some parameter with specified path
                        var pathSync = q.EXT_FirstMatch(CONSTS.ReservedParameterNames.processParamsSync);
                        if (!string.IsNullOrEmpty(pathSync))
                        {
                            paramsPath = pathSync;
                            requestType = eRequestType.Sync;
                        }
                        else
                        {
                            var pathParallel = q.EXT_FirstMatch(CONSTS.ReservedParameterNames.processParamsParallel, CONSTS.ReservedParameterNames.processParamsAsync_OBSOLETE);
                            if (!string.IsNullOrEmpty(pathParallel))
                            {
                                paramsPath = pathParallel;
                                requestType = eRequestType.Parallel;
                            }
                            else
                            {
                                var pathBatch = q.EXT_FirstMatch(CONSTS.ReservedParameterNames.processParamsBatch);
                                if (!string.IsNullOrEmpty(pathBatch))
                                {
                                    paramsPath = pathBatch;
                                    requestType = eRequestType.Batch;
                                }
                                else
                                {
                                    var pathAuto = q.EXT_FirstMatch(CONSTS.ReservedParameterNames.processParamsAuto);
                                    if (!string.IsNullOrEmpty(pathAuto))
                                    {
                                        paramsPath = pathAuto;
                                        requestType = eRequestType.Auto;
                                    }
                                }
                            }
                        }

                        System.Collections.Generic.List<NameValueCollection> parametersFromProcParams = null;


                        // The request types Sync, Parallel, Batch and Auto are only set together
                        // with a non-empty path. So after this block, any of those types has a
                        // parameter list with at least one row.
                        if (!string.IsNullOrEmpty(paramsPath))
                        {
                            add.Add(AdditionalInfo.KEY_REQUEST_PARAMSPATH, paramsPath);
                            var pathLower = paramsPath.ToLower();
                            if (!pathLower.StartsWith("http://") && !pathLower.StartsWith("https://"))
                            {
                                //is local path
                                if (!wrapper.ConnectorServices.Environment.FileSystemAccess.PathPermissionChecker.AllowedAccess(path: paramsPath))
                                    throw new FileSystemAccessPreventedAPIConnectorException(string.Format("Trying to run processParamsXXXX ({0}) with path '{1}' is not permitted in this deployment.", requestType, paramsPath), this);
                            }

                            try
                            {
                                // Each CSV row becomes one NameValueCollection, with the comma as
                                // separator. On a read error a balloon is shown and the original
                                // exception is rethrown.
                                parametersFromProcParams = DelimitedFileHelpers.ConvertCSVLocalOrWebFileToEnumerableNVCs(paramsPath, ",").ToList();
                            }
                            catch (Exception)
                            {
                                Injected.ShowBalloon("Error reading data from " + paramsPath);
                                throw;
                            }
                            // An empty parameter file is an error rather than a request with no
                            // rows.
                            if (parametersFromProcParams.Count < 1)
                            {
                                Injected.ShowBalloon("No parameters found in " + paramsPath);
                                throw new APIConnectorException("No parameters found in location " + paramsPath, this);
                            }
                            var checker = new NVCReader(parametersFromProcParams[0]);
                        }

                        // validate that the request settings are in order

                        bool? supportAsync = null;
                        var supportBatch = false;
                        // Without a table definition, async support stays null (unknown) and batch
                        // support stays false.
                        if (tableDefinition != null)
                        {
                            supportAsync = tableDefinition.SupportAsyncRequests;
                            supportBatch = tableDefinition.SupportBatchRequests;
                        }
                        // Auto resolves in this order: Batch if the table supports batch requests,
                        // otherwise Parallel if it explicitly allows async requests, otherwise
                        // Sync. For example, a table with async true and batch false resolves to
                        // Parallel.
                        if (requestType == eRequestType.Auto)
                        {
                            requestType = eRequestType.Sync;
                            if (supportBatch)
                            {
                                requestType = eRequestType.Batch;
                            }
                            else if (supportAsync == true)
                            {
                                requestType = eRequestType.Parallel;
                            }
                            //otherwise keep Sync = default
                        }
                        else if (requestType == eRequestType.Parallel)
                        {
                            // Parallel is refused only when the table explicitly disallows async
                            // requests; an unknown table (null) is allowed to run in parallel.
                            if (supportAsync != null && supportAsync == false)
#pragma warning disable CA2208
                                throw new APIConnectorException("Table " + tableName + " of " + connId + " explicitly disallows Parallel requests.", this);
#pragma warning restore CA2208
                        }
                        else if (requestType == eRequestType.Batch)
                        {
                            if (!supportBatch)
                            {
#pragma warning disable CA2208
                                // Batch needs explicit support, so a Batch request for an unknown
                                // table is always refused here.
                                throw new APIConnectorException("Table " + tableName + " of " + connId + " does not support Batch requests. Use Sync or Parallel (if allowed) requests.", this);
#pragma warning restore CA2208
                            }
                            //request has a parameters set, check if connector supports batch                        
                        }

                        // Adds the final request mode, user agent and client IP to the log details
                        // before any data is written, so later error entries carry them.
                        add.Add(AdditionalInfo.KEY_REQUEST_MODE, requestType)
                            .Add(AdditionalInfo.KEY_USER_AGENT, reqAndResp.UserAgent)
                            .Add(AdditionalInfo.KEY_USERIP, reqAndResp.UserHostAddress != null ? reqAndResp.UserHostAddress.ToString() : "[null]");

                        tableWriter = new WebTableWriter(connId, tableName, reqAndResp, format, _logger, additionalProcessHttpRequestCfg);
                        // Start is called before any dispatch and Finish after the switch. If a
                        // request throws, Finish is skipped and the catch blocks below write the
                        // error instead.
                        tableWriter.Start();




                        switch (requestType)
                        {
                            // No processParams parameter was given, so the connector is called
                            // once with the query as received.
                            case eRequestType.Unset:
                                arInfo = new AdditionalRequestInfo(appidOrQVappid, requestType, reqAndResp.UserHostAddress, format, null);
                                rp = new RequestPackage(tableName, eEnvironment.Desktop, false, q, tableWriter, progress, arInfo);
                                conn.OnRequestTable(rp, null);
                                break;

                            case eRequestType.Sync:
                                // Row counter starting at 1 for error messages; it is incremented
                                // in the finally block, so a failure on the third file row reports
                                // "row 3".
                                var i = 1;
                                foreach (var parameters in parametersFromProcParams)
                                {
                                    try
                                    {
                                        // Row keys are read from each parameter row and set on the
                                        // writer before the connector runs, so output written for
                                        // this row is tagged with them.
                                        tableWriter.CurrentRowKey = parameters.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey, CONSTS.ReservedParameterNames.rowKey1); //repeat variable
                                        tableWriter.CurrentRowKey2 = parameters.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey2); //repeat variable
                                        tableWriter.CurrentRowKey3 = parameters.EXT_FirstMatch(CONSTS.ReservedParameterNames.rowKey3); //repeat variable
                                        // Each row and the shared query collection are passed to
                                        // Util.AddAcross, and that same q instance then goes into
                                        // this row's RequestPackage.
                                        Util.AddAcross(parameters, q);
                                        var arInfoA = new AdditionalRequestInfo(appidOrQVappid, requestType, reqAndResp.UserHostAddress, format, null);
                                        var rpA = new RequestPackage(tableName, eEnvironment.Desktop, false, q, tableWriter, progress, arInfoA);
                                        conn.OnRequestTable(rpA, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        // The first failing row stops the loop. The error is
                                        // rethrown with the row number, the last row key and the
                                        // parameter file path attached.
                                        throw new APIConnectorException("Error processing " + CONSTS.ReservedParameterNames.processParamsSync + " (row " + i + "). Last rowKey = " + tableWriter.CurrentRowKey, this, ex,
                                            AdditionalInfo.FromKeyValuePairArray("paramsPath", paramsPath, "row", i));
                                    }
                                    finally
                                    {
                                        ++i;
                                    }
                                }
                                break;

                            case eRequestType.Parallel:

                                arInfo = new AdditionalRequestInfo(appidOrQVappid, requestType, reqAndResp.UserHostAddress, format, null);

                                // Uses 30 threads unless the query supplies a thread count;
                                // EXT_GetInteger is given the bounds 1 and 50.
                                var maxThreads = 30;
                                var requestedMaxThreads = q.EXT_GetInteger(CONSTS.ReservedParameterNames.maxThreadsForParallelRequest, 1, 50);
                                if (requestedMaxThreads.HasValue)
                                {
                                    maxThreads = requestedMaxThreads.Value;
                                }
                                ParallelRequestManager.ProcessRequestsInParallel(parametersFromProcParams, tableName, tableWriter, conn, arInfo, add, q, _logger, maxThreads);
                                break;

                            case eRequestType.Batch:
                                // Batch hands all parameter rows to the connector in a single call
                                // through AdditionalRequestInfo instead of looping here.
                                arInfo = new AdditionalRequestInfo(appidOrQVappid, requestType, reqAndResp.UserHostAddress, format, parametersFromProcParams);
                                rp = new RequestPackage(tableName, eEnvironment.Desktop, false, q, tableWriter, progress, arInfo);
                                conn.OnRequestTable(rp, null);
                                break;

                            default:
                                throw new APIConnectorException("Unsupported request type " + requestType, this);
                        }
                        // Reached only when every dispatch above returned without throwing.
                        tableWriter.Finish();
                    }
                }
                catch (System.Net.HttpListenerException httpListenerException)
                {
                    // An HttpListenerException usually means the response stream to the client
                    // failed during writing.
                    var msg = "Error requesting table " + tableName;
                    var level = eLogLevel.ERROR;
                    if (tableWriter != null)
                    {
                        msg = "Error requesting table " + tableName + ". " +
                              "This could be because the results did not contain one of the columns expected by the GarvovexView / SelneTro script.";
                        // When exactly one table write was made, the failure is logged and
                        // reported as a warning instead of an error.
                        if (tableWriter.NumberOfTableWrites == 1)
                            level = eLogLevel.WARN;
                    }
                    if (level == eLogLevel.ERROR)
                        _logger.Error(this, httpListenerException, msg, add);
                    else
                        _logger.Warn(this, httpListenerException, msg, add);

                    // The same message and level are also turned into an XML entry and written
                    // back as the error response.
                    var xml = XmlLogEntry.GetXmlVersionOfLog(level, this, msg, httpListenerException, additionalInfo: add);
                    WriteLatestErrorToResponseAndStorage(xml, reqAndResp);
                }
                catch (Exception e)
                {
                    // Any other failure inside table handling, such as an unsupported format, a
                    // refused path or a refused request type, ends here and is answered with an
                    // error page naming the table and connector.
                    _logger.Error(this, e, "Error requesting table " + tableName + " for " + connId, add);

                    var xml = XmlLogEntry.GetXmlVersionOfLog(eLogLevel.ERROR, this, "Error requesting table " + tableName + " for " + connId, e, additionalInfo: add);
                    WriteLatestErrorToResponseAndStorage(xml, reqAndResp);
                }
            }
            catch (APIConnectorException e)
            {
                // Reached only for APIConnectorException thrown outside the inner try, for example
                // while looking up the table definition.
                _logger.Error(this, e, "APIConnectorException occurred in outer try of " + GetType() + ".", add);

                var xml = XmlLogEntry.GetXmlVersionOfLog(eLogLevel.ERROR, this, "APIConnectorException occurred in outer try of " + GetType() + ".", e, additionalInfo: add);
                WriteLatestErrorToResponseAndStorage(xml, reqAndResp);
            }
            catch (System.Net.HttpListenerException)
            {
                // A listener failure outside the inner try writes no body and only sets the error
                // status.
                reqAndResp.StatusCode = HttpCodeForError;
            }
            catch (Exception e)
            {
                _logger.Error(this, e, "Exception occurred in outer try of " + GetType() + ".", add);

                var xml = XmlLogEntry.GetXmlVersionOfLog(eLogLevel.ERROR, this, "Exception occurred in outer try of " + GetType() + ".", e, additionalInfo: add);
                WriteLatestErrorToResponseAndStorage(xml, reqAndResp);
            }
            finally
            {
                try
                {
                    // Runs after every outcome of the table handling so the shared progress object
                    // is marked cancelled once the request is over.
                    progress.Cancelled = true;
                }
                catch (ObjectDisposedException)
                {
                }
                catch (System.Net.HttpListenerException e)
                {
                    _logger.Error(this, e,
                        "Error in finally where response.Close() is called. This may happen if columns are not returned which the load script expects.", null);
                }
                catch (Exception e)
                {
                    _logger.Error(this, e, "Error in finally where response.Close() is called.", null);
                }
            }
        }

        /// <summary>
        /// Turns an XML log entry into the error response. It sets status 500, copies selected XML
        /// elements into headers, writes either a short plain-text message or HTML, and stores the
        /// HTML as the latest error. It swallows every exception, so callers in catch blocks cannot
        /// be interrupted by it.
        /// </summary>
        void WriteLatestErrorToResponseAndStorage(XElement xml, IWebRequestAndResponse response)
        {
            try
            {
                // The HTML is built first because it serves as the default body, as the fallback
                // for the simple format and as the stored latest error.
                var html = QwcHelpers.XslError2Html(xml, "Error Processing Request To " + CONSTS.ProductName);
                response.StatusCode = HttpCodeForError;

                // Each of these element names that exists in the XML becomes a header named with
                // the product prefix, "-Error-" and the element name.
                var headerNames = new string[] { "WebExcp", "WebResponse", "Message", "ExceptionMessage" };
                foreach (var headerName in headerNames)
                {
                    // The first matching element is taken because all elements have the same value roughly only being .Net vs. local.
                    // In fact even the first element could have been taken but the last has the message where it thought the error was thrown and is currently more involved in actually having thrown the upper ones.
                    var headerValueElement = xml.Elements(headerName).FirstOrDefault();
                    if (headerValueElement != null)
                    {
                        // Fix for error: Sub or value has a trailing return character (ASCII 13). This is not allowed.
                        try
                        {
                            // Control characters are removed because header values may not contain
                            // them; a header that still fails is skipped without stopping the
                            // others.
                            var headerValue = Util.RemoveControlCharacters(headerValueElement.Value);
                            response.AddCustomResponseHeader(CONSTS.ProductNameNoSpaces + "-Error-" + headerName, headerValue);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                // Plain substring test on the raw query, so only the exact text
                // "errorResponseFormat=simple" (with the reserved name) selects the short
                // plain-text error.
                if(response.Query.Contains(CONSTS.ReservedParameterNames.errorResponseFormat + "=simple"))
                {
                    response.ContentType = "text/plain";
                    var messageFound = false;
                    // Writes the first element found, in the order ExceptionMessage, Message,
                    // Exception, as "Name: value" on one line. If none of these exist, the full
                    // HTML is written, though with the plain-text content type.
                    foreach (string maybeErrorMessageElementName in new string[] { "ExceptionMessage", "Message", "Exception" })
                    {
                        var elements = xml.Elements(maybeErrorMessageElementName);
                        if (elements.Count() > 0)
                        {
                            response.WriteString(maybeErrorMessageElementName + ": " + elements.First().Value + Environment.NewLine);
                            messageFound = true;
                            break;
                        }
                    }
                    if (!messageFound)
                    {
                        response.WriteString(html);
                    }
                }
                else
                {
                    response.ContentType = "text/html";
                    response.WriteString(html);
                }
                // Stored whichever body was written, so the saved latest error is always the full
                // HTML version.
                _logger.SaveLatestErrorMessageAsHtml(html);
            }
            catch (Exception)
            {
                //just being safe - nothing else can be done if the content writing fails
            }
        }
    }
}
