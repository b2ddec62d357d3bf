/*
 * Streams one or more DataTable chunks to a web response in the format chosen at construction:
 * QVX, XML, JSON, HTML, tab-delimited or CSV. Callers use Start to set the content type, then
 * WriteTable once per chunk, then Finish to close the document. _isFirstTime is shared across
 * calls, so the format header, the column headers and any OnBeforeFirstWrite callback happen only
 * on the first WriteTable, even when that chunk has no rows. Each writer sends output in pieces
 * (per row, every ten rows or per chunk) rather than building the whole table in memory.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;
using APIConnectorInterfaces;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorEngine.Dalnebex.WebServer
{
    // this is used by a web server, either QWC* or connector, to write a data table to the output
    // it will support the various modes like html, qvx, xml, tab-delimited etc
    public class WebTableWriter : ITableWriter
    {
        /// <summary>
        /// The per-format writers below each take an isFirstTime flag and write the header only
        /// when it is true; WriteTable passes true for the first chunk only.
        /// </summary>
        private readonly IWebRequestAndResponse _reqAndResponse;
        private readonly IQwcLogger _logger;
        private readonly eResponseFormat _mode;
        /// <summary>
        /// Cleared after the first WriteTable call, whatever that chunk contained; every later
        /// chunk is written as body only.
        /// </summary>
        private bool _isFirstTime = true;
        private readonly string _connectorId;
        private readonly string _tableName;
        private readonly AdditionalProcessHttpRequestCfg _additionalProcessHttpRequestCfg;
        private DataTable _dtFirst;
        private int _numberOfWrites;
        /// <summary>
        /// Set once a chunk with rows has been written; WriteJson uses it to decide whether a comma
        /// must come before the next chunk's rows.
        /// </summary>
        private bool _jsonHasRows;
        internal string CurrentRowKey;
        internal string CurrentRowKey2;
        internal string CurrentRowKey3;


        /// <summary>
        /// Counts every WriteTable call, including calls whose table had no rows.
        /// </summary>
        internal int NumberOfTableWrites => _numberOfWrites;

        public WebTableWriter(string connectorId, string tableName, IWebRequestAndResponse response, eResponseFormat mode, IQwcLogger logger, AdditionalProcessHttpRequestCfg additionalProcessHttpRequestCfg)
        {
            _connectorId = connectorId;
            _tableName = tableName;
            _additionalProcessHttpRequestCfg = additionalProcessHttpRequestCfg;
            _logger = logger;
            _mode = mode;
            _reqAndResponse = response;
        }


        /// <summary>
        /// Only sets ContentType, so it must run before any body is written. A mode with no case
        /// here leaves ContentType unchanged.
        /// </summary>
        public void Start()
        {
            switch (_mode)
            {
                case eResponseFormat.QVX:
                    _reqAndResponse.ContentType = "text/xml+qvx; charset=utf-8";
                    break;

                case eResponseFormat.XML:
                    _reqAndResponse.ContentType = "application/xml; charset=utf-8";
                    break;

                case eResponseFormat.JSON:
                    _reqAndResponse.ContentType = "application/json; charset=utf-8";
                    break;

                case eResponseFormat.Html:
                    _reqAndResponse.ContentType = "text/html; charset=utf-8";
                    break;

                case eResponseFormat.Tab:
                    _reqAndResponse.ContentType = "text/tab-separated-values; charset=utf-8";
                    break;

                case eResponseFormat.CSV:
                    _reqAndResponse.ContentType = "text/csv; charset=utf-8";
                    break;
            }
        }

        /// <summary>
        /// Closes the structure opened by the first WriteTable call. Tab and CSV output needs no
        /// closing text, so nothing is written for them.
        /// </summary>
        public void Finish()
        {
            switch (_mode)
            {
                case eResponseFormat.QVX:
                    _reqAndResponse.WriteData(new byte[] {28});
                    break;

                case eResponseFormat.XML:
                    _reqAndResponse.WriteString("</rows>");
                    break;

                case eResponseFormat.JSON:
                    // Pairs with the "[" written by the first WriteJson call; the closing bracket
                    // goes on its own line.
                    _reqAndResponse.WriteString(Environment.NewLine + "]");
                    break;

                case eResponseFormat.Html:
                    _reqAndResponse.WriteString("</table></body></html>");
                    break;
            }
        }

        public bool WriteTable(DataTable dt, AdditionalWriteTableInfo x = null)
        {
            // Runs before the first chunk's header, so the callback still sees a response with no
            // body written.
            CallOnBeforeFirstWrite();
            switch (_mode)
            {
                case eResponseFormat.QVX:
                    WriteQvx(dt, _isFirstTime, _reqAndResponse);
                    break;

                case eResponseFormat.XML:
                    WriteXml(dt, _isFirstTime, _reqAndResponse);
                    break;

                case eResponseFormat.JSON:
                    WriteJson(dt, _isFirstTime, _reqAndResponse);
                    break;

                case eResponseFormat.Html:
                    WriteHtmlData(dt, _isFirstTime, _reqAndResponse);
                    break;

                case eResponseFormat.Tab:
                    WriteDelimitedTextFile(dt, _isFirstTime, _reqAndResponse, "\t");
                    break;

                case eResponseFormat.CSV:
                    WriteDelimitedTextFile(dt, _isFirstTime, _reqAndResponse, ",");
                    break;
            }

            // Cleared after every call, so an empty first chunk still uses up the one header
            // write.
            _isFirstTime = false;
            _numberOfWrites++;
            return true;
        }

        private void CallOnBeforeFirstWrite()
        {
            // Does nothing when the config or its callback is null.
            if (_isFirstTime && _additionalProcessHttpRequestCfg?.OnBeforeFirstWrite != null)
            {
                _additionalProcessHttpRequestCfg.OnBeforeFirstWrite(_reqAndResponse);
            }
        }

        /// <summary>
        /// The document head and a bold header row of HTML-encoded column names are written only
        /// for the first chunk; each data row is then written with its own WriteString call. Values
        /// that are not strings pass through Convert.ToString before encoding, so DBNull becomes an
        /// empty cell.
        /// </summary>
        private void WriteHtmlData(DataTable dt, bool isFirstTime, IWebRequestAndResponse response)
        {
            var sb = new StringBuilder();
            if (isFirstTime)
                sb.Append("<html><head><title>" + Web.HtmlEncode(GetTableName(dt)) + "</title>" + Environment.NewLine + "<META HTTP-EQUIV=\"Pragma\" CONTENT=\"no-cache\"><META HTTP-EQUIV=\"Expires\" CONTENT=\"-1\"></head><body><table border='1' style='font-family:verdana; font-size:10px'>");
            var cols = dt.Columns;
            if (isFirstTime)
            {
                sb.Append("<tr>");
                foreach (DataColumn dc in cols)
                {
                    sb.Append("<td><strong>" + Web.HtmlEncode(dc.ColumnName) + "</strong></td>");
                }

                sb.Append("</tr>");
            }

            sb.Append(Environment.NewLine);
            response.WriteString(sb.ToString());
            sb.Clear();
            foreach (DataRow dr in dt.Rows)
            {
                sb.Append("<tr>");
                sb.Append(Environment.NewLine);
                foreach (DataColumn c in cols)
                {
                    sb.Append("<td>");
                    {
                        var temp = dr[c];
                        if (temp is string)
                        {
                            sb.Append(Web.HtmlEncode((string) temp));
                        }
                        else
                        {
                            sb.Append(Web.HtmlEncode(Convert.ToString(temp)));
                        }
                    }
                    sb.Append("</td>");
                }

                sb.Append(Environment.NewLine);
                sb.Append("</tr>");
                response.WriteString(sb.ToString());
                sb.Clear();
            }

            // sb is empty here after the per-row clears, so this writes an empty string.
            response.WriteString(sb.ToString());
        }

        /// <summary>
        /// Trace for chunks of 2, 0 and 1 rows: the first call writes "[" and the two objects, the
        /// second returns without writing anything, and the third writes a comma and then its
        /// object. Finish then appends a newline and "]".
        /// </summary>
        private void WriteJson(DataTable dt, bool isFirstTime, IWebRequestAndResponse response)
        {
            if (isFirstTime)
            {
                response.WriteString("[" + Environment.NewLine);
            }

            // An empty chunk writes no comma and leaves _jsonHasRows unchanged, so the commas stay
            // balanced.
            if (dt.Rows.Count == 0)
            {
                return;
            }

            if (_jsonHasRows)
            {
                // Placed between chunks that have rows, not between rows.
                response.WriteString($",");
            }

            _jsonHasRows = true;

            string fullJson = Json.DataTableToJson(dt);
            //now remove the [] chars at the front and back
            string vals = fullJson.Substring(1, fullJson.Length - 2);

            response.WriteString(vals); //just the actual vals between the [] chars
        }

        /// <summary>
        /// The declaration, a comment carrying the table name and the opening rows element appear
        /// only for the first chunk; Finish writes the matching closing element. Each row is
        /// flushed as soon as it is built.
        /// </summary>
        private void WriteXml(DataTable dt, bool isFirstTime, IWebRequestAndResponse response)
        {
            var sb = new StringBuilder();
            if (isFirstTime)
            {
                sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\" standalone=\"yes\"?>" + Environment.NewLine);
                sb.Append("<!--" + GetTableName(dt) + "-->" + Environment.NewLine);
                sb.Append("<rows>" + Environment.NewLine);
            }

            foreach (DataRow row in dt.Rows)
            {
                sb.Append("<row>");
                foreach (DataColumn col in dt.Columns)
                {
                    // Only &, < and > are escaped in values; column names are encoded as valid
                    // element names.
                    string val = row[col].ToString().Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
                    // EncodeLocalName escapes characters that are not allowed in element names;
                    // for example, "Order Id" becomes "Order_x0020_Id".
                    string elementName = XmlConvert.EncodeLocalName(col.ColumnName);
                    sb.Append($"<{elementName}>{val}</{elementName}>");
                }

                sb.Append(Environment.NewLine);
                sb.Append("</row>");
                sb.Append(Environment.NewLine + Environment.NewLine);
                response.WriteString(sb.ToString());
                sb.Clear();
            }

            response.WriteString(sb.ToString());
        }

        /// <summary>
        /// For the first chunk, writes an XML table header that declares every column as
        /// zero-terminated text, followed by one zero byte. Each row then becomes a separator byte
        /// followed by each value's UTF-8 bytes and a terminating zero byte. All of this is
        /// buffered in memory and sent in one WriteData call per chunk.
        /// </summary>
        private void WriteQvx(DataTable dt, bool isFirstTime, IWebRequestAndResponse response)
        {
            // A single zero byte from default initialisation; it follows the header and terminates
            // every value.
            var theVeryFirstRecordOfAnyType = new byte[1];
            var recordSeparatorByte = new byte[1] {30};
            var sb = new StringBuilder();
            if (isFirstTime)
            {
                // write the xml header
                var tableName = GetTableName(dt);

                string fields = "<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?><QvxTableHeader><MajorVersion>1</MajorVersion><MinorVersion>0</MinorVersion><CreateUtcTime>" + DateTime.Now.EXT_ToStringInvariant("yyyy-MM-dd HH:mm:ss") + "</CreateUtcTime><TableName>" + tableName + "</TableName><UsesSeparatorByte>true</UsesSeparatorByte><BlockSize>0</BlockSize><Fields>";
                sb.Append(fields);
                string field = "<QvxFieldHeader><FieldName>{0}</FieldName><Type>QVX_TEXT</Type><Extent>QVX_ZERO_TERMINATED</Extent><NullRepresentation>QVX_NULL_NEVER</NullRepresentation><LittleEndian>false</LittleEndian><CodePage>65001</CodePage><ByteWidth>0</ByteWidth><FixPointDecimals>0</FixPointDecimals><FieldFormat><Type>UNKNOWN</Type><nDec>0</nDec><UseThou>0</UseThou><Fmt></Fmt><Dec></Dec><Thou></Thou></FieldFormat><BigEndian>false</BigEndian></QvxFieldHeader>";
                foreach (DataColumn col in dt.Columns)
                {
                    // string.Format places each column name into the {0} slot of the field
                    // template, producing one field header per column in column order.
                    sb.Append(string.Format(field, col.ColumnName));
                }

                sb.Append("</Fields></QvxTableHeader>");
                response.WriteString(sb.ToString());
                response.WriteData(theVeryFirstRecordOfAnyType);
            }

            using (var ms = new System.IO.MemoryStream())
            {
                foreach (DataRow row in dt.Rows)
                {
                    ms.Write(recordSeparatorByte, 0, 1);
                    foreach (DataColumn col in dt.Columns)
                    {
                        // DBNull.ToString gives an empty string, so such a value is written as
                        // just the terminator.
                        var valueBytes = Encoding.UTF8.GetBytes(row[col].ToString());
                        ms.Write(valueBytes, 0, valueBytes.Length);
                        ms.Write(theVeryFirstRecordOfAnyType, 0, 1);
                    }
                }

                response.WriteData(ms.ToArray());
            }
        }

        /// <summary>
        /// Writes a header line of column names for the first chunk, then one line per row. Values
        /// are joined by the delimiter, with no trailing delimiter at the end of a line.
        /// </summary>
        private static void WriteDelimitedTextFile(DataTable dt, bool isFirstTime, IWebRequestAndResponse response, string delimiter, Func<string, string> stringCleanerFunc = null)
        {
            var sb = new StringBuilder();
            var thisColCount = 0;
            var cols = dt.Columns;
            int colCount = cols.Count;

            if (isFirstTime)
            {
                foreach (var col in cols)
                {
                    //add some headers
                    var val = ((DataColumn) col).ColumnName;
                    sb.Append(val);
                    thisColCount++;
                    // Appends the delimiter after every column except the last; with columns A, B
                    // and C, the CSV header is "A,B,C".
                    if (thisColCount < colCount)
                    {
                        sb.Append(delimiter);
                    }
                }

                sb.Append(Environment.NewLine);
                response.WriteString(sb.ToString());
                sb.Clear();
            }

            var cntRecsThisChunk = 0;
            foreach (DataRow row in dt.Rows)
            {
                thisColCount = 0;
                foreach (DataColumn col in cols)
                {
                    var val = row[col.ColumnName];
                    string checkedVal = "";
                    // String values are used directly and other non-null values go through
                    // ToString; DBNull gives an empty string.
                    if (val is string x)
                    {
                        checkedVal = x;
                    }
                    else if (val != null)
                    {
                        checkedVal = val.ToString();
                    }

                    if (stringCleanerFunc != null)
                    {
                        checkedVal = stringCleanerFunc(checkedVal);
                    }

                    sb.Append(checkedVal);

                    thisColCount++;
                    if (thisColCount < colCount)
                    {
                        sb.Append(delimiter);
                    }
                }

                sb.Append(Environment.NewLine);
                cntRecsThisChunk++;

                // Flushes every ten rows, because the counter reaches 10 after the tenth row. For
                // example, 25 rows go out as writes of 10 and 10, then 5 in the final WriteString.
                if (cntRecsThisChunk > 9)
                {
                    response.WriteString(sb.ToString());
                    sb.Clear();
                    cntRecsThisChunk = 0;
                }
            }

            response.WriteString(sb.ToString());
        }


        /// <summary>
        /// Prefers the DataTable's own name. When that is null or empty, it falls back to the
        /// product name plus connector and table; for example, connector "c1" and table "orders"
        /// give the ProductNameNoSpaces value followed by ":c1.orders".
        /// </summary>
        private string GetTableName(DataTable dt)
        {
            if (!string.IsNullOrEmpty(dt.TableName))
            {
                return dt.TableName;
            }

            return CONSTS.ProductNameNoSpaces + ":" + _connectorId + "." + _tableName;
        }
    }
}
