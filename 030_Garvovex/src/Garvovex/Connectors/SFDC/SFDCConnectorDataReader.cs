/*
 * Reads the result of a Salesforce query for the engine, turning each record into an object array
 * of typed values. Data comes either from the SOAP query API, paged with a query locator, or from
 * the Bulk API, where a job and batch are created, polled and read as CSV, possibly split across
 * chunk batches. Read and PreviewData both parse the query text first, then call FillSchema, then
 * run one of the two fetch paths. FillSchema rebuilds the shared field list and type maps that
 * every row builder indexes into, so it must run before any rows are built. One cancellation
 * source is shared by every add to the row collection and by bulk query creation.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Exceptions;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SFDC.Core;
using Garvovex.Connectors.SFDC.Core.Flattenizer;
using Garvovex.Connectors.SFDC.Logging;
using Garvovex.Connectors.SFDC.Utilities;
using GarvovexView.Qvx.QvxLibrary;

namespace Garvovex.Connectors.SFDC
{
    /// <summary>
    /// Holds state for one query: the ordered column list, the type maps and the option flags are
    /// filled per call and read by the row builders.
    /// </summary>
    public class SFDCConnectorDataReader : IConnectorSourceDataReader
    {
        private readonly SourceQueryDescriptor sourceQueryDescriptor;
        /// <summary>
        /// Objects for which GetBulkApiData keeps Bulk chunk mode on; any name ending in "__c" also
        /// keeps it. For example, "Contact" or "Invoice__c" keeps chunking, while "Note" turns it
        /// off.
        /// </summary>
        private readonly List<string> PKChunkingList = new List<string>()
        {
            "Account",
            "Campaign",
            "CampaignMember",
            "Case",
            "Contact",
            "Lead",
            "LoginHistory",
            "Opportunity",
            "Task",
            "User"
        };

        /// <summary>
        /// Ordered output column names; entry i names the value at position i of every produced
        /// row. FillSchema replaces it, and GetSoapApiData prefixes each entry with "sf:" in
        /// plain-query mode.
        /// </summary>
        private List<string> fieldsList = new List<string>();

        /// <summary>
        /// Raw connection property text, read again by both ParseQuery and FillSchema; it counts as
        /// on when it is "1" or "true" in any case.
        /// </summary>
        public string convertSqlDates;
        public string booleanAsStrings;
        public string convertToLocalTime;
        /// <summary>
        /// Field name and Salesforce type pairs from describing the queried object.
        /// MakeEntryFromCsv types bulk columns with it, and preview uses it to filter the field
        /// list.
        /// </summary>
        private List<KeyValuePair<string, string>> sfdcSchema;
        /// <summary>
        /// Flattened field name to type text, used by the SOAP row builders. In plain-query mode
        /// the keys are rewritten to "sf:" plus the last dotted segment of the name.
        /// </summary>
        private Dictionary<string, string> _sfdcSoapFlatSchema;
        public DescribeGlobalResult AllObjects;
        /// <summary>
        /// Static, so the count adds up across every reader in the process rather than per query.
        /// </summary>
        private static int _totalRows;
        /// <summary>
        /// CancelAsync cancels it. Its token is passed to every Add into the row collection and to
        /// bulk query creation, so a blocked or later Add throws OperationCanceledException, which
        /// Read treats as a normal stop.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public SFDCConnectorDataReader(ISourceConnection connection, SourceQueryDescriptor sourceQueryDescriptor)
        {
            this.sourceQueryDescriptor = sourceQueryDescriptor;
            this.SourceConnection = connection;
        }

        public ISourceConnection SourceConnection { get; private set; }

        public Exception ReadException { get; private set; }

        public bool IsConnectAndSelectValid { get; private set; }

        /// <summary>
        /// Producer side of the row pipeline. Errors are not thrown to the caller but stored in
        /// ReadException, and the collection is always marked complete, so a consumer drains it and
        /// then checks ReadException.
        /// </summary>
        public void Read(BlockingCollection<object[]> sourceDataRows, EngineCallContext callContext, GetDataOptions getDataOptions = null)
        {
            var originalQuery = sourceQueryDescriptor.SourceQueryText;
            SfdcQueryParserResult parserResult = new SfdcQueryParserResult();

            try
            {
                // Starts false and becomes true only once FillSchema has described the queried
                // object, so it shows how far setup got before a failure.
                IsConnectAndSelectValid = false;
                KeyGen.Reset();

                // If the native connection is not an SfdcHelper, helper is null and the next call
                // throws, which the general catch turns into a ReadException.
                SfdcHelper helper = SourceConnection.NativeConnection as SfdcHelper;
                helper.UpdateEngineCallContext(callContext);

                parserResult = ParseQuery(originalQuery, helper, false);

                if (helper.IsBulkChunkMode)
                {
                    // Chunk mode needs a query the parser marks as chunk compatible; otherwise the
                    // failure is reported as an invalid query through the catch below.
                    if (parserResult.IsPkChunkingCompatible == false)
                    {
                        throw InvalidConnectAndSelectException.Wrap(new Exception(LocalizationResources.PKChunkingIncompatibleQuery), InvalidConnectAndSelectReason.QueryInvalid);
                    }
                }

                FillSchema(helper, false, parserResult, callContext);

                // "SOAPQ" runs Query and "SOAPQA" runs QueryAll; every other mode goes to the Bulk
                // API. The SOAP enumerator is lazy, so pages are fetched only as this loop pulls
                // rows.
                if (helper.Mode == "SOAPQ" || helper.Mode == "SOAPQA")
                {
                    foreach (var objList in GetSoapApiData(parserResult.Query, helper, callContext))
                    {
                        sourceDataRows.Add(objList, _cancellationTokenSource.Token);
                    }
                }
                else
                {
                    GetBulkApiData(parserResult.Query, helper, parserResult.ObjectName, sourceDataRows, callContext);
                }
            }
            catch (OperationCanceledException)
            {
                SFDCLogger.Info("DataReader: reading loop canceled.", callContext);
            }
            catch (TimeoutException e)
            {
                LogException(e, callContext, originalQuery, parserResult.Query);
                IsConnectAndSelectValid = false;

                ReadException = new SourceDataReadException(LocalizationResources.SFDCConnectorDataReader_Read_Error_reading_data, e.GetBaseException());
            }
            catch (InvalidConnectAndSelectException e)
            {
                LogException(e, callContext, originalQuery, parserResult.Query);

                ReadException = e;
            }
            catch (Exception e)
            {
                LogException(e, callContext, originalQuery, parserResult.Query);

                ReadException = new SourceDataReadException(LocalizationResources.SFDCConnectorDataReader_Read_Error_reading_data, e.GetBaseException());
            }
            finally
            {
                sourceDataRows.CompleteAdding();
                SourceConnection.Close();
            }
        }

        /// <summary>
        /// Only signals; Read stops at its next Add to the collection or inside bulk query
        /// creation.
        /// </summary>
        public void CancelAsync()
        {
            _cancellationTokenSource.Cancel();
        }

        /// <summary>
        /// Connects on its own, parses with the preview flag (which appends LIMIT 50 when the query
        /// has none), and returns a header row followed by data rows rendered as strings. Errors
        /// are logged and whatever rows were already collected are still returned.
        /// </summary>
        public PreviewDataResult PreviewData(int rowCount, EngineCallContext engineCallContext)
        {
            var previewDataRowList = new List<PreviewDataRow>();
            BlockingCollection<object[]> previewRowsBlockingCollection = new BlockingCollection<object[]>();

            try
            {
                this.SourceConnection.Connect(engineCallContext);
                SfdcHelper helper = SourceConnection.NativeConnection as SfdcHelper;
                helper.UpdateEngineCallContext(engineCallContext);
                var originalQuery = sourceQueryDescriptor.SourceQueryText;
                var parserResult = this.ParseQuery(originalQuery, helper, true);
                this.FillSchema(helper, true, parserResult, engineCallContext);

                IEnumerable<object[]> data;
                // The bulk path runs to the end before any row is read here, so all bulk rows are
                // gathered in the collection first; the SOAP path is consumed lazily.
                if (helper.IsBulkMode)
                {
                    this.GetBulkApiData(parserResult.Query, helper, parserResult.ObjectName, previewRowsBlockingCollection, engineCallContext);
                    data = previewRowsBlockingCollection;
                }
                else
                {
                    data = GetSoapApiData(parserResult.Query, helper, engineCallContext);
                }

                var rowNumber = 0;

                // The first preview row holds the column names, in the same order as the values.
                previewDataRowList.Add(new PreviewDataRow(fieldsList));

                foreach (var objArray in data)
                {
                    for (var i = 0; i < objArray.Length; i++)
                    {
                        var value = objArray[i];
                        var fieldName = fieldsList[i];
                        // Column metadata is found by a case-insensitive suffix match on the name.
                        // First throws when nothing matches, and the outer catch then ends the
                        // preview with the rows built so far.
                        var fieldInfo = sourceQueryDescriptor.Fields.First(f => fieldName.EndsWith(f.Name, StringComparison.InvariantCultureIgnoreCase));

                        //time for syntesized connector is string
                        if (value != null && fieldInfo.NativeType == "time")
                        {
                            objArray[i] = ((DateTime)value).ToLongTimeString();
                        }
                    }

                    // Null values are shown as empty strings.
                    previewDataRowList.Add(new PreviewDataRow(objArray.Select(r => r == null ? string.Empty : r.ToString())));

                    // The check comes after the row is added, so rowCount 2 yields rows for
                    // rowNumber 0, 1 and 2: three data rows after the header.
                    if (rowNumber >= rowCount)
                        break;

                    rowNumber++;
                }

                previewRowsBlockingCollection.Dispose();
            }
            catch (Exception ex)
            {
                SFDCLogger.Error(LocalizationResources.SFDCConnectorDataReader_PreviewData_Error_previewing_data_ + ex.Message, engineCallContext, ex);
            }
            finally
            {
                previewRowsBlockingCollection.Dispose();
                SourceConnection.Close();
            }

            return new PreviewDataResult(previewDataRowList, -2);
        }

        /// <summary>
        /// Decides whether chunk mode really applies to this object, writes that decision back to
        /// the helper so RunBatchQuery sees it, then opens a job, runs the batch query and closes
        /// the job. For example, chunk mode on with tableName "Note" sets IsBulkChunkMode to false.
        /// </summary>
        public void GetBulkApiData(string strQuery, SfdcHelper helper, string tableName, BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext)
        {
            var jobCreated = false;
            var manualChunkingRequired = helper.IsBulkChunkMode && (this.PKChunkingList.Contains(tableName) || tableName.EndsWith("__c"));
            helper.IsBulkChunkMode = manualChunkingRequired;

            SFDCLogger.Info("Using Bulk API. " + helper.GetHelperParameters(), engineCallContext);

            try
            {
                jobCreated = helper.CreateJob(tableName);

                SFDCLogger.Info(string.Format("Job created: {0}", jobCreated), engineCallContext);
            }
            catch (Exception exJobCreation)
            {
                // In chunk mode a job failure becomes a plain Exception with a chunking-specific
                // message built from the original message; otherwise the original exception is
                // rethrown unchanged.
                if (helper.IsBulkChunkMode)
                {
                    throw new Exception(string.Format(LocalizationResources.BatchWithChunkingErrorDescription, exJobCreation.Message));
                }

                throw;
            }

            if (!jobCreated)
            {
                throw new Exception("Unable to start a job and query the data");
            }

            // CloseJob runs in finally, so the job is closed even when batch polling throws or the
            // read is cancelled.
            try
            {
                RunBatchQuery(strQuery, helper, sourceDataRows, engineCallContext);
            }
            finally
            {
                helper.CloseJob();
            }
        }

        /// <summary>
        /// Iterator: nothing runs until it is enumerated. The first pass calls Query or QueryAll,
        /// and each later pass calls QueryMore with the last locator, until a page comes back with
        /// an empty or missing locator.
        /// </summary>
        private IEnumerable<object[]> GetSoapApiData(string strQuery, SfdcHelper helper, EngineCallContext engineCallContext)
        {
            SFDCLogger.Info(LocalizationResources.SFDCConnectorDataReader_GetSoapapiData_Using_SOAP_API + ". " + helper.GetHelperParameters(), engineCallContext);

            var firstTime = true;
            var queryLocator = "";

            // In plain-query mode the column names get the "sf:" prefix so they match the
            // qualified element names read from raw record XML and the "sf:" keys of the flat
            // schema.
            if (helper.IsPlainQueriesOnly)
            {
                this.fieldsList = this.fieldsList.Select(x => "sf:" + x).ToList();
            }

            while (firstTime || queryLocator != "")
            {
                DateTime start = DateTime.Now;
                QueryResult qr;
                if (firstTime)
                {
                    qr = helper.Mode == "SOAPQA" ? helper.QueryAll(strQuery) : helper.Query(strQuery);
                }
                else
                {
                    qr = helper.QueryMore(queryLocator);
                }

                SFDCLogger.Info(string.Format(LocalizationResources.SFDCConnectorDataReader_GetSoapapiData_Successful_fetch_of__0__rows____1__seconds__, helper.BatchSize, (DateTime.Now - start).TotalSeconds), engineCallContext);

                // set queryLocator to the value returned from the last query
                // and store it in our member variable for use in the next method
                if (string.IsNullOrEmpty(qr.queryLocator))
                {
                    queryLocator = "";
                }
                else
                {
                    queryLocator = qr.queryLocator;
                }

                if (qr.records != null)
                {
                    _totalRows += qr.records.Count();
                }

                // Loop over this chunk of the result set and
                // yield each record as a data row.
                if (qr.size > 0)
                {
                    if (helper.IsPlainQueriesOnly)
                    {
                        foreach (var dataRow in this.MakeEntryFromResultRecordNoRelations(qr))
                        {
                            yield return dataRow;
                        }
                    }
                    else
                    {
                        foreach (var record in qr.records)
                        {
                            foreach (var dataRow in this.MakeEntryFromResultRecord(record))
                            {
                                yield return dataRow;
                            }
                        }
                    }
                }

                // Record that we performed at least one pass through
                // our query loop so that we start only fetching more
                // when we have more to fetch.
                firstTime = false;
            }
        }

        /// <summary>
        /// Turns the record into a DataRecord, flattens it, and builds one row per flattened record
        /// in field-list order. Names match case-insensitively, a missing type falls back to
        /// "string", and a row whose every value is null is not yielded.
        /// </summary>
        private IEnumerable<object[]> MakeEntryFromResultRecord(sObject record)
        {
            var dataRecord = this.DataRecordFromSObject(record);
            var flattenizedRecords = dataRecord.Flatten(false);

            foreach (var flatRecord in flattenizedRecords.Item1)
            {
                List<object> queryDataRow = new List<object>();

                this.fieldsList.ForEach(flRecFieldName =>
                {
                    // A column counts as present only if a key with that name exists and at least
                    // one key with that exact name has a non-null value; otherwise the column gets
                    // null.
                    bool isValueInRecord = flatRecord.Keys
                                               .Select(x => x.Name)
                                               .ToList()
                                               .Any(x => string.Equals(x, flRecFieldName, StringComparison.InvariantCultureIgnoreCase)
                                                         && flatRecord.Any(fl => fl.Key.Name == x && fl.Value != null));

                    if (isValueInRecord)
                    {
                        var valueType = _sfdcSoapFlatSchema.FirstOrDefault(x => string.Equals(x.Key, flRecFieldName, StringComparison.InvariantCultureIgnoreCase)).Value;
                        valueType = valueType ?? "string";

                        // The value is turned into text first, so every source type goes through
                        // the same text-based conversion.
                        var convertedValue = this.ConvertToQvxType(flatRecord.FirstOrDefault(fr => string.Equals(fr.Key.Name, flRecFieldName, StringComparison.InvariantCultureIgnoreCase)).Value.ToString(), valueType);
                        queryDataRow.Add(convertedValue);
                    }
                    else
                    {
                        queryDataRow.Add(null);
                    }
                });

                if (queryDataRow.Any(x => x != null))
                {
                    yield return queryDataRow.ToArray();
                }
            }
        }

        /// <summary>
        /// Reads the text of the direct child elements whose qualified names equal the field-list
        /// entries, compared ordinally. Any failure for a field, such as no matching element,
        /// leaves that value null. Records are converted in parallel with a lock around the shared
        /// list; ForAll does not keep source order, so rows can come out in a different order than
        /// in the page.
        /// </summary>
        private IEnumerable<object[]> MakeEntryFromResultRecordNoRelations(QueryResult result)
        {
            var syncList = new object();
            var qDrList = new List<object[]>();

            result.records.AsParallel().ForAll(record =>
            {
                List<object> qDr = new List<object>();

                this.fieldsList.ForEach(flRecFieldName =>
                {
                    object convertedValue = null;

                    try
                    {
                        var value = record.Any.First(x => string.Equals(x.Name, flRecFieldName)).InnerText;
                        var valueType = _sfdcSoapFlatSchema.FirstOrDefault(x => string.Equals(x.Key, flRecFieldName)).Value;

                        valueType = valueType ?? "string";

                        convertedValue = this.ConvertToQvxType(value, valueType);
                    }
                    catch (Exception)
                    {
                        //ignore if value not found
                    }

                    qDr.Add(convertedValue);
                });

                lock (syncList)
                {
                    qDrList.Add(qDr.ToArray());
                }
            });

            return qDrList;
        }

        /// <summary>
        /// Shortens each key name in place to its last dotted segment, for example
        /// "Account.Owner.Name" to "Name"; it mutates the key objects themselves.
        /// </summary>
        private void RemoveFullPathNamesNames(Dictionary<FlatFieldIndo, object> flatRecord)
        {
            foreach (var keyValuePair in flatRecord)
            {
                var subname = keyValuePair.Key.Name.Split('.');
                keyValuePair.Key.Name = subname[subname.Length - 1];
            }
        }

        /// <summary>
        /// Builds a DataRecord named after the record type and fills it from every top-level XML
        /// element of the record.
        /// </summary>
        private DataRecord DataRecordFromSObject(sObject record)
        {
            var dr = new DataRecord(record.type);

            record.Any.ToList().ForEach(a => this.PopulateDataRecordFromNode(a, dr));
         
            return dr;
        }

        /// <summary>
        /// Recursively maps one XML element into the record. An element that has only text
        /// children, or fewer than two children and either no attributes or a single xsi:nil or
        /// xsi:type attribute, becomes a direct field. Anything else becomes either a subquery
        /// array (if it has a "records" child) or a nested object for a related parent record.
        /// </summary>
        private void PopulateDataRecordFromNode(XmlNode node, DataRecord dr)
        {
            if (this.IsTextNode(node) || (node.ChildNodes.Count < 2 && node.Attributes != null && (node.Attributes.Count == 0 || (node.Attributes.Count == 1 && (node.Attributes[0].Name == "xsi:nil" || node.Attributes[0].Name == "xsi:type")))))
            {
                var field = new DataField { Name = node.LocalName, Value = node.InnerText };
                dr.AddDirectField(field);
            }
            else
            {
                // An element with no children but more attributes than the leaf rule allows is
                // still kept as a direct field, and then also takes the branch below.
                if (node.ChildNodes.Count == 0)
                {
                    var field = new DataField { Name = node.LocalName, Value = node.InnerText };
                    dr.AddDirectField(field);
                }

                // For a subquery result, each child gets a nested object under the "subQuery"
                // array. Children such as the size or done elements hold only text, which is
                // skipped, so their objects end up empty and are removed below; only the records
                // elements survive.
                if (this.IsNodeArray(node))
                {
                    for (var i = 0; i < node.ChildNodes.Count; i++)
                    {
                        var subQueryArray = dr.AddNestedArray("subQuery");

                        DataRecord newRec = subQueryArray.AddNestedObject(node.LocalName);
                        newRec.SetUniqueNodeNameStrategy(UniqFieldNameStrategy.Skip);

                        foreach (XmlNode cNode in node.ChildNodes[i].ChildNodes)
                        {
                            // The type element and text or whitespace nodes, whose names start
                            // with "#", are not fields of the child record.
                            if (!string.Equals(cNode.Name, "sf:type", StringComparison.CurrentCultureIgnoreCase) && !cNode.Name.StartsWith("#"))
                            {
                                this.PopulateDataRecordFromNode(cNode, newRec);
                            }
                        }

                        if (newRec.NestedArrays.Count == 0 && newRec.NestedFields.Count == 0 && newRec.NestedObjects.Count == 0)
                        {
                            subQueryArray.RemoveNestedObject(newRec);
                        }
                    }
                }
                else
                {
                    // A related parent record becomes a nested object named after the element, and
                    // all of its children except the type element are mapped into it.
                    var newRec = dr.AddNestedObject(node.LocalName);
                    newRec.SetUniqueNodeNameStrategy(UniqFieldNameStrategy.Skip);

                    foreach (XmlNode cNode in node.ChildNodes)
                    {
                        if (string.Equals(cNode.Name, "sf:type", StringComparison.CurrentCultureIgnoreCase) == false)
                        {
                            this.PopulateDataRecordFromNode(cNode, newRec);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares the qualified Name, so only a child whose name is exactly "records" counts.
        /// </summary>
        private bool IsNodeArray(XmlNode node)
        {
            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                if (node.ChildNodes[i].Name == "records")
                    return true;
            }

            return false;
        }

        /// <summary>
        /// True only when the node has at least one child and every child is a text or whitespace
        /// node; an empty element gives false.
        /// </summary>
        private bool IsTextNode(XmlNode node)
        {
            if (node == null || node.ChildNodes == null || node.ChildNodes.Count == 0)
                return false;

            var isText = true;
            for (var i = 0; i < node.ChildNodes.Count; i++)
            {
                isText &= node.ChildNodes[i].Name == "#text" || node.ChildNodes[i].Name == "#whitespace";
            }

            return isText;
        }

        /// <summary>
        /// Converts Salesforce text to a typed value by field type; null or empty text always gives
        /// null. Text-like types, and any type not listed, return the text unchanged.
        /// </summary>
        private object ConvertToQvxType(string value, string valueType)
        {
            object ret = 0;
            if (string.IsNullOrEmpty(value))
                return null;

            switch (valueType)
            {
                case "string":
                case "anyType":
                case "id":
                case "reference":
                case "picklist":
                case "combobox":
                case "textarea":
                case "phone":
                case "url":
                case "email":
                case "encryptedstring":
                case "datacategorygroupreference":
                case "base64":
                case "location":
                case "multipicklist":
                {
                    ret = value;
                    break;
                }
                case "boolean":
                {
                    // When booleanAsStrings is "1" or "true", the raw text is kept. Otherwise only
                    // the exact text "true" becomes true, so "True" or "1" becomes false.
                    if (string.Equals(this.booleanAsStrings, "1", StringComparison.InvariantCultureIgnoreCase) || string.Equals(this.booleanAsStrings.ToLower(), "true", StringComparison.InvariantCultureIgnoreCase))
                    {
                        ret = value;
                    }
                    else
                    {
                        ret = value == "true" ? true : false;
                    }

                    break;
                }
                case "currency":
                case "percent":
                case "double":
                {
                    var valDouble = (double)0;
                    // A failed parse leaves 0, so "abc" becomes 0.0. NumberStyles.Any allows
                    // thousands separators, so "1,234.5" becomes 1234.5.
                    double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out valDouble);
                    ret = valDouble;
                    break;
                }
                case "datetime":
                case "date":
                case "time":
                {
                    ret = null;
                    if (!string.IsNullOrEmpty(value))
                    {
                        // DateTime.Parse uses the current culture and throws on text it cannot
                        // read, which ends the whole read.
                        DateTime valDate = DateTime.Parse(value);
                        // Values are converted to UTC unless convertToLocalTime is on; "date"
                        // values are never converted.
                        if (!string.Equals(this.convertToLocalTime, "1", StringComparison.InvariantCultureIgnoreCase) && !string.Equals(this.convertToLocalTime.ToLower(), "true", StringComparison.InvariantCultureIgnoreCase) && valueType != "date")
                        {
                            valDate = valDate.ToUniversalTime();
                        }

                        ret = valDate;
                    }

                    break;
                }
                case "int":
                {
                    var Intval = 0;
                    // A failed parse leaves 0.
                    int.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out Intval);
                    ret = Intval;
                    break;
                }
                default:
                {
                    ret = value;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Parses the query text and applies the rewrites: star expansion (only when there are no
        /// parent-to-child subqueries), SQL date replacement when convertSQLdates is on, and a row
        /// cap for preview. PreviewData passes true for the preview flag in SOAP mode as well.
        /// </summary>
        private SfdcQueryParserResult ParseQuery(string originalQuery, SfdcHelper helper, bool isBulkPreview)
        {
            SfdcQueryParser sqp = new SfdcQueryParser(originalQuery);
            SfdcQueryParserResult parserResult = sqp.Parse();

            var properties = SourceConnection.ConnectionProperties;

            convertSqlDates = properties.GetConnectionProperty("convertSQLdates").Value;
            booleanAsStrings = properties.GetConnectionProperty("booleanAsStrings").Value;
            convertToLocalTime = properties.GetConnectionProperty("convertUTCToLocalTime").Value;

            if (parserResult.ParentToChildQueries.Count == 0)
            {
                parserResult.Query = Utilities.Utilities.ProcessStarField(parserResult, parserResult.Query, helper);
            }

            if (string.Equals(this.convertSqlDates, "1", StringComparison.InvariantCultureIgnoreCase) || string.Equals(this.convertSqlDates.ToLower(), "true", StringComparison.InvariantCultureIgnoreCase))
            {
                parserResult.Query = Utilities.Utilities.ReplaceDates(parserResult.Query);
            }

            // The check looks for " LIMIT " with spaces in upper case, so "SELECT Id FROM Account"
            // becomes "SELECT Id FROM Account LIMIT 50".
            if (isBulkPreview && (!parserResult.Query.ToUpper().Contains(" LIMIT ")))
            {
                parserResult.Query = parserResult.Query + " LIMIT 50";
            }

            return parserResult;
        }

        /// <summary>
        /// Connects, describes the queried object and builds the column list and type maps the row
        /// builders use. It also rejects query shapes the chosen mode cannot load and sets the
        /// helper's plain-query flag and SOAP timeout.
        /// </summary>
        private void FillSchema(SfdcHelper helper, bool isPreview, SfdcQueryParserResult parserResult, EngineCallContext callContext)
        {
            this.fieldsList = new List<string>();

            var properties = SourceConnection.ConnectionProperties;

            this.convertSqlDates = properties.GetConnectionProperty("convertSQLdates").Value;
            this.booleanAsStrings = properties.GetConnectionProperty("booleanAsStrings").Value;
            this.convertToLocalTime = properties.GetConnectionProperty("convertUTCToLocalTime").Value;

            this.SourceConnection.Connect(callContext);

            this.sfdcSchema = new List<KeyValuePair<string, string>>();
            DescribeSObjectResult dsr = helper.DescribeSObject(parserResult.ObjectName);
            // Set only after the describe call returns, so a failure to connect or describe leaves
            // it false.
            this.IsConnectAndSelectValid = true;

            foreach (Field f in dsr.fields)
            {
                this.sfdcSchema.Add(new KeyValuePair<string, string>(f.name, f.type.ToString()));
            }

            if (helper.IsBulkMode && !isPreview)
            {
                // Bulk loads reject any queried field whose described type is base64; the names
                // are compared case-insensitively.
                var base64Fields = this.sfdcSchema.Where(p => p.Value == "base64").Select(p => p.Key).Intersect(parserResult.Fields, StringComparer.InvariantCultureIgnoreCase);

                if (base64Fields.Any())
                {
                    var badFields = string.Join(", ", base64Fields);

                    throw InvalidConnectAndSelectException.Wrap(new Exception(string.Format(LocalizationResources.SFDCConnectorDataReader_ReadData_You_are_trying_to_load_base64_type_fields___0___of_the___1___object__Base64_fields_can_not_be_loaded_in_the_BULK_mode_, badFields, parserResult.ObjectName)), InvalidConnectAndSelectReason.QueryInvalid);
                }
            }

            var dataRecord = Utilities.Utilities.DataRecordFromParserResult(helper, parserResult);

            var plainQueriesOnly = SourceConnection.ConnectionProperties.GetConnectionProperty("plainQueriesOnly").Value;
            var isplainQueries = (plainQueriesOnly == "1") || (plainQueriesOnly == "true");

            helper.IsPlainQueriesOnly = isplainQueries;

            // In SOAP mode with plain queries, any relation in the query (a subquery or a parent
            // field) is rejected, because the plain row builder reads only direct child elements.
            if (helper.IsBulkMode == false && isplainQueries)
            {
                if (parserResult.ParentToChildQueries.Count > 0 || parserResult.ChildToParentFieldsCount > 0)
                {
                    throw InvalidConnectAndSelectException.Wrap(new Exception(LocalizationResources.SfdcQueryBuilderService_BuildWithLoad_Query_contains_relations__but__Plain_queries_only__option_is_set), InvalidConnectAndSelectReason.QueryInvalid);
                }
            }

            this._sfdcSoapFlatSchema = new Dictionary<string, string>();

            // Bulk columns come from the first flattened row, keeping the segment after the first
            // dot, so "Account.Name" becomes "Name" and "Account.Owner.Name" becomes "Owner".
            if (helper.IsBulkMode && !isPreview)
            {
                dataRecord.SetKeyInjectionStrategy(RelationStrategy.DoNotInjectPrimaryAndForeingKeys);
                dataRecord.Flatten(true).Item1[0].Keys.Select(x => x.Name).ToList()
                    .ForEach(x =>
                    {
                        this.fieldsList.Add(x.Split('.')[1]);
                    });
            }
            else
            {
                if (isplainQueries)
                {
                    dataRecord.SetKeyInjectionStrategy(RelationStrategy.DoNotInjectPrimaryAndForeingKeys);
                }

                var records = dataRecord.Flatten(true);

                // The type map gathers names from every flattened row; the first occurrence of a
                // name sets its entry, and a missing value is stored as an empty string.
                records.Item1.ForEach(row =>
                {
                    row.ToList().ForEach(field =>
                    {
                        if (this._sfdcSoapFlatSchema.ContainsKey(field.Key.Name))
                        {
                            if (this._sfdcSoapFlatSchema[field.Key.Name] == null && field.Value != null)
                            {
                                this._sfdcSoapFlatSchema[field.Key.Name] = field.Value.ToString();
                            }
                        }
                        else
                        {
                            string fieldType = field.Value != null ? field.Value.ToString() : string.Empty;
                            this._sfdcSoapFlatSchema.Add(field.Key.Name, fieldType);
                        }
                    });
                });

                records.Item1[0].Keys.Select(x => x.Name).ToList()
                    .ForEach(x =>
                    {
                        this.fieldsList.Add(x);
                    });

                // Plain mode reduces names to their last segment and rekeys the type map as "sf:"
                // plus that segment, for example "Account.Name" to "sf:Name". Two keys with the
                // same last segment make Dictionary.Add throw.
                if (isplainQueries)
                {
                    this.fieldsList = this.fieldsList.Select(x =>
                    {
                        var flname = x.Split('.');
                        return flname[flname.Length - 1];
                    }).ToList();

                    var frSchema = new Dictionary<string, string>();
                    foreach (var keyValuePair in this._sfdcSoapFlatSchema)
                    {
                        var flname = keyValuePair.Key.Split('.');
                        frSchema.Add("sf:" + flname[flname.Length - 1], keyValuePair.Value);
                    }

                    this._sfdcSoapFlatSchema = frSchema;
                }

                // Preview keeps only columns whose names end with a described field name of the
                // object.
                if (isPreview)
                {
                    this.fieldsList = this.fieldsList.Where(f => this.sfdcSchema.Exists(k => f.EndsWith(k.Key))).ToList();
                }
            }

            if (!helper.IsBulkMode)
            {
                // int.Parse throws on a missing or non-numeric timeout value, and Read reports
                // that through ReadException.
                helper.Timeout = int.Parse(properties.GetConnectionProperty("timeout").Value);
            }
            else
            {
                // Bulk mode accepts only flat queries: any nested array or object in the parsed
                // record is rejected.
                if (dataRecord.NestedArrays.Any() || dataRecord.NestedObjects.Any())
                {
                    throw InvalidConnectAndSelectException.Wrap(new Exception(LocalizationResources.SFDCServer_CreateSelectStatement_Validation), InvalidConnectAndSelectReason.QueryInvalid);
                }
            }
        }

        /// <summary>
        /// Polls the batch until its state is in the acceptable list and returns that status. A
        /// state in the failing list throws with the state and its message. There is no limit on
        /// attempts, and progress is logged at most once every 30 seconds together with the number
        /// of calls so far.
        /// </summary>
        private BatchStatus WaitForStatusInLoop(SfdcHelper helper, string batchId, IList<string> acceptableStatuses, IList<string> failingStatuses, EngineCallContext engineCallContext)
        {
            var isJobCompleted = false;

            helper.ResetStatusCallInterval();

            BatchStatus currentBatchStatus = null;
            var previousWaitingAt = DateTime.UtcNow;
            var counter = 0;

            while (!isJobCompleted)
            {
                if ((DateTime.UtcNow - previousWaitingAt).TotalSeconds >= 30)
                {
                    SFDCLogger.Info($"DataReader:GetBatchData({batchId}): Waiting for statuses: {string.Join(",", acceptableStatuses)}. Current status: {currentBatchStatus?.state}. Number of calls: {counter}", engineCallContext);
                    previousWaitingAt = DateTime.UtcNow;
                }

                currentBatchStatus = helper.CheckBatchStatus(batchId);

                if (failingStatuses.Contains(currentBatchStatus.state))
                {
                    throw new Exception(string.Format(LocalizationResources.BatchErrorDescription, currentBatchStatus.state, currentBatchStatus.stateMessage));
                }

                isJobCompleted = acceptableStatuses.Contains(currentBatchStatus.state);
                counter++;
            }

            return currentBatchStatus;
        }

        /// <summary>
        /// Reads each result set of the batch as CSV rows, converts them and adds them to the
        /// collection under the cancellation token. GetDataFromChunks calls it from several threads
        /// at once, and BlockingCollection.Add accepts concurrent adds.
        /// </summary>
        private void GetBatchData(SfdcHelper helper, string batchId, BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext)
        {
            var resultIds = helper.GetBatchResults(batchId);

            var dataRowsCount = 0;
            foreach (CsvRow row in helper.GetResultData(batchId, resultIds))
            {
                object[] entry = this.MakeEntryFromCsv(row);
                sourceDataRows.Add(entry, _cancellationTokenSource.Token);
                dataRowsCount++;
            }

            SFDCLogger.Info($"DataReader:GetBatchData({batchId}): {dataRowsCount} rows have been written to blocking collection.", engineCallContext);
        }

        /// <summary>
        /// Sends the bulk query and reads its results. In chunk mode, a Completed batch is read
        /// directly, while a not-processed batch means the rows are read from the job's other
        /// batches; in normal mode only Completed is accepted and either not-processed spelling is
        /// a failure.
        /// </summary>
        private void RunBatchQuery(string strQuery, SfdcHelper helper, BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext)
        {
            var batchId = helper.CreateBulkQuery(strQuery, _cancellationTokenSource.Token).id;
            SFDCLogger.Info("Bulk Query Sent - " + DateTime.Now.ToLongTimeString(), engineCallContext);

            if (helper.IsBulkChunkMode)
            {
                var currentBatchStatus = this.WaitForStatusInLoop(helper, batchId, new List<string> { "Completed", "NotProcessed", "Not Processed" }, new List<string> { "Failed" }, engineCallContext);
                var manualChunkingRequired = currentBatchStatus.state == "Completed";

                if (currentBatchStatus.state == "NotProcessed" || currentBatchStatus.state == "Not Processed")
                {
                    this.GetDataFromChunks(helper, batchId, sourceDataRows, engineCallContext);
                }

                if (manualChunkingRequired)
                {
                    // numberRecordsFailed is text compared with "0"; any other value logs the
                    // batch id, but its rows are still read.
                    if (currentBatchStatus.numberRecordsFailed != "0")
                    {
                        SFDCLogger.Info("Following batches have failedRecords: " + currentBatchStatus.id, engineCallContext);
                    }

                    this.GetBatchData(helper, batchId, sourceDataRows, engineCallContext);
                }
            }
            else
            {
                var currentBatchStatus = this.WaitForStatusInLoop(helper, batchId, new List<string> { "Completed" }, new List<string> { "Failed", "NotProcessed", "Not Processed" }, engineCallContext);

                if (currentBatchStatus.numberRecordsFailed != "0")
                {
                    SFDCLogger.Info("Following batches have failedRecords: " + currentBatchStatus.id, engineCallContext);
                }

                this.GetBatchData(helper, batchId, sourceDataRows, engineCallContext);
            }

            SFDCLogger.Info("Query Results Calculated - " + DateTime.Now.ToLongTimeString(), engineCallContext);
        }

        /// <summary>
        /// Repeatedly checks the job, ignoring the original batch, and reads each chunk batch once
        /// it is Completed, with at most threadCount batches read in parallel. A thread count that
        /// is not a number falls back to the pool's minimum worker thread count.
        /// </summary>
        private void GetDataFromChunks(SfdcHelper helper, string originalBatchId, BlockingCollection<object[]> sourceDataRows, EngineCallContext engineCallContext)
        {
            int minWorkerThreads;
            int actualPortThreads;

            ThreadPool.GetMinThreads(out minWorkerThreads, out actualPortThreads);

            if (int.TryParse(helper.ThreadCount, out int threadCount) == false)
            {
                threadCount = minWorkerThreads;
            }

            var completedBatches = new List<string>();

            helper.ResetStatusCallInterval();

            while (true)
            {
                var jobInfo = helper.CheckJob();
                var chunksBatchStatuses = jobInfo.batchInfo.Where(x => x.id != originalBatchId).ToList();

                // Any failed or not-processed chunk ends the whole read with an exception.
                var failedBatchStatus = chunksBatchStatuses.FirstOrDefault(x => x.state == "Failed" || x.state == "NotProcessed" || x.state == "Not Processed");

                if (failedBatchStatus != null)
                {
                    throw new Exception(string.Format(LocalizationResources.BatchErrorDescription, failedBatchStatus.state, failedBatchStatus.stateMessage));
                }

                var chunksBatchIds = chunksBatchStatuses.Select(x => x.id).ToList();

                // The loop exits once every listed chunk id has been read. If the job lists no
                // chunk batches, it exits on the first pass without adding any rows.
                if (chunksBatchIds.Except(completedBatches).Any() == false)
                {
                    break;
                }

                var batchesGroupedByStatus = chunksBatchStatuses.GroupBy(x => x.state).ToDictionary(x => x.Key, statuses => statuses.Count());

                SFDCLogger.Info("Batches status: " + string.Join(", ", batchesGroupedByStatus.Select(x => $"{x.Key}: {x.Value}")), engineCallContext);
                batchesGroupedByStatus.Clear();

                var resultCompletedBatchesStatuses = chunksBatchStatuses.Where(x => x.state == "Completed").ToList();

                var resultBatchesWithFailedRecords = resultCompletedBatchesStatuses.Where(x => x.numberRecordsFailed != "0").ToList();

                if (resultBatchesWithFailedRecords.Any())
                {
                    SFDCLogger.Info("Following batches have failedRecords: " + string.Join(", ", resultBatchesWithFailedRecords.Select(x => x.id)), engineCallContext);
                }

                resultBatchesWithFailedRecords.Clear();

                var notCompletedBatches = resultCompletedBatchesStatuses.Select(x => x.id).Except(completedBatches).ToList();
                resultCompletedBatchesStatuses.Clear();

                // When no new chunk is Completed, the helper's wait runs before the job is checked
                // again.
                if (notCompletedBatches.Any() == false)
                {
                    helper.WaitStatusCallInterval();
                    continue;
                }

                var po = new ParallelOptions { MaxDegreeOfParallelism = threadCount };

                // Rows from batches read in parallel interleave in the collection. An exception
                // thrown inside a batch read surfaces as an AggregateException, which Read then
                // reduces with GetBaseException.
                Parallel.ForEach(notCompletedBatches, po, (chunkingBatchId) =>
                {
                    this.GetBatchData(helper, chunkingBatchId, sourceDataRows, engineCallContext);
                });

                // For example, with five chunks where two are Completed on the first pass, those
                // two are read and recorded; later passes read only the chunks newly Completed.
                completedBatches.AddRange(notCompletedBatches);

                SFDCLogger.Info(string.Format("Bulk Querying: Completed batch count: {0}, total count {1}, MaxDegreeOfParallelism: {2}", completedBatches.Count, chunksBatchStatuses.Count(), threadCount), engineCallContext);
            }
        }

        /// <summary>
        /// Maps CSV column i to fieldsList entry i, so the field list must have at least as many
        /// entries as the row has fields. The type is looked up by the last dotted segment of the
        /// name, using an exact, case-sensitive match, and falls back to "string".
        /// </summary>
        private object[] MakeEntryFromCsv(CsvRow row)
        {
            var qDr = new List<object>();
            for (var i = 0; i < row.Fields.Count; i++)
            {
                var fieldName = this.fieldsList[i].Split('.').Last();
                var fieldType = this.sfdcSchema.Where(val => fieldName == val.Key).Select(val => val.Value);
                var objectTypeSrt = "string";

                if (fieldType != null && fieldType.Any())
                {
                    objectTypeSrt = fieldType.First();
                }

                qDr.Add(this.ConvertToQvxType(row.Fields[i], objectTypeSrt));
            }

            return qDr.ToArray();
        }

        /// <summary>
        /// Logs both the query as written and the query after ParseQuery's rewrites, so the effect
        /// of star expansion, date replacement and the row cap shows in the log.
        /// </summary>
        private void LogException(Exception e, EngineCallContext engineCallContext, string originalQuery, string finalQuery)
        {
            SFDCLogger.Error(LocalizationResources.SFDCConnectorDataReader_Read_Error_processing_data_ + ": '" + e.Message + "'. Original query: '" + originalQuery + "'. Final query: '" + finalQuery + "'", engineCallContext, e);
        }
    }
}
