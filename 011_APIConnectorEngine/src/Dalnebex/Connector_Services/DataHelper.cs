/*
 * Turns JSON and XML into DataTables along three routes. JSON is first rewritten to an XmlDocument
 * by the Json helper. That document is then either read whole through DataSet.ReadXml or, when an
 * XPath picks out row nodes, converted node by node. AutoConvertToDataTable derives columns from
 * each node's children, while selector-driven conversion makes one column per Selector and fills
 * it through ApplySelectors. OData v4 JSON skips XML and is walked as JTokens, either discovering
 * its own columns or following caller-supplied column paths. Type, format and renderer metadata go
 * onto columns through the EXT_ extension methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data;
using APIConnectorInterfaces.Tables_and_Data.Sels;
using Newtonsoft.Json.Linq;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public partial class DataHelper : IDataHelper
    {
        #region Private variables

        /// <summary>
        /// Only handed on to XPath selectors when ApplySelectors runs from AutoConvertToDataTable
        /// or ConvertToDataTable.
        /// </summary>
        private readonly IQwcLogger _logger;
        #endregion

        #region Public methods

        public static void DebugJson(string json)
        {
            // Parses the text and prints the token tree starting at indent zero; invalid JSON
            // makes JToken.Parse throw.
            DebugJToken(JToken.Parse(json), 0);
        }

        private static void DebugJToken(JToken jToken, int indent)
        {
            // One line per token: a property prints its name, any other token its JTokenType, and
            // a plain value adds " = " and the value, so {"a":1} prints Object, then a, then
            // Integer = 1, each level indented two more spaces.
            System.Diagnostics.Debug.WriteLine(GenerateIndent(indent) + (jToken is JProperty p ? p.Name : jToken.Type.ToString()) + (jToken is JValue v ? " = " + v.Value : ""));
            foreach (var child in jToken.Children())
            {
                DebugJToken(child, indent + 2);
            }
        }

        private static string GenerateIndent(int indent)
        {
            var sb = new StringBuilder();
            // Builds a string of indent spaces; zero or a negative count gives an empty string.
            for (var i = 0; i < indent; i++)
            {
                sb.Append(" ");
            }
            return sb.ToString();
        }
        public static DataHelper CreateDataHelperForTest()
        {
            // Wires the helper to TestLogger so tests can build one without supplying a logger.
            return new DataHelper(new APIConnectorInterfaces.Implementations.TestLogger());
        }
        public DataHelper(IQwcLogger logger)
        {
            _logger = logger;
        }
        public void RemoveColumns(DataTable dt, params string[] colNames)
        {
            // A null table or name list is a no-op, and names that are not columns are skipped, so
            // optional column names can be passed without checking first.
            if (dt == null || colNames == null)
            {
                return;
            }
            var cols = dt.Columns;
            foreach (var colName in colNames)
            {
                if (cols.Contains(colName))
                {
                    cols.Remove(colName);
                }
            }
        }

        public DataTable CreateDataTable(IEnumerable<Selector> sels,
                                         bool addDefaultRow)
        {
            // Every column is typed object; a selector's Type, when set, is only recorded as tag
            // metadata together with its FormatString, and its Renderer is attached the same way.
            // A repeated selector name makes Columns.Add throw DuplicateNameException.
            var dt = new DataTable();

            foreach (var sel in sels)
            {
                var dc = dt.Columns.Add(sel.Name, typeof (object));
                if (sel.Type != null)
                {
                    dc.EXT_SetDataColumnTag(sel.Type.Value, sel.FormatString);
                }
                if (sel.Renderer != null)
                {
                    dc.EXT_SetDataColumnRenderer(sel.Renderer);
                }
            }
            // The added row holds DBNull in every column, so the table starts with exactly one
            // blank row.
            if (addDefaultRow)
            {
                dt.Rows.Add(dt.NewRow());
            }
            return dt;
        }

        /// <summary>
        /// Creates a DataTable that has the specified column names. All columns
        /// are of type object.
        /// </summary>
        public DataTable CreateEmptyDataTable(params string[] colNames)
        {
            var dt = new DataTable();
            var cols = dt.Columns;
            // Names are added in order without the checks RemoveColumns makes: a null array fails
            // in the loop and a repeated name makes Columns.Add throw.
            foreach (var colName in colNames)
            {
                cols.Add(colName);
            }
            return dt;
        }

        public void SetKnownColumnTypes(DataTable dt,
                                        Dictionary<string, DataTypeInfo> columnNameToDataTypeInfo)
        {
            // Only columns named in the dictionary get a tag from their DataTypeInfo (data type
            // plus date format); other columns are left as they are, and entries with no matching
            // column are ignored.
            foreach (DataColumn dc in dt.Columns)
            {
                if (columnNameToDataTypeInfo.ContainsKey(dc.ColumnName))
                {
                    var dataTypeInfo = columnNameToDataTypeInfo[dc.ColumnName];
                    dc.EXT_SetDataColumnTag(dataTypeInfo.DataType, dataTypeInfo.DateFormat);
                }
            }
        }

        public XmlDocument ConvertJsonToXml(string json,
                                            Func<string, string> troublesomeJSONKeyPatcher,
                                            string xmlElement = "DATA")
        {
            // The patcher is handed to Json.JsonToXml to rewrite JSON keys; xmlElement is passed
            // through as the element name, "DATA" unless given.
            return Json.JsonToXml(json, xmlElement, troublesomeJSONKeyPatcher);
        }
        public XmlDocument ConvertJsonToXmlV2(string json, string xmlElement = "DATA")
        {
            return Json.JsonToXmlV2(json, xmlElement);
        }

        string IDataHelper.ConvertToJsonObject(string json, string jsonProp)
        {
            // With a property name the text becomes the value of a one-property object, e.g.
            // jsonProp items and json [1,2] give {items: [1,2]}, the name inserted exactly as
            // given. Null or empty jsonProp returns json unchanged.
            if (!String.IsNullOrEmpty(jsonProp))
            {
                json = "{" + jsonProp + ": " + json + "}";
            }
            return json;
        }

        public string EncodeJsString(string s)
        {
            return Json.EncodeJsStringStatic(s);
        }

        public DataTable ConvertJsonToDataTable(string json,
                                                Func<string, string> troublesomeJSONKeyPatcher)
        {
            // A null XPath selects the whole-document route in the overload below.
            return ConvertJsonToDataTable(json, null, troublesomeJSONKeyPatcher);
        }

        public DataTable ConvertJsonToDataTable(string json,
                                                string xPathToTable,
                                                Func<string, string> troublesomeJSONKeyPatcher)
        {
            DataTable dt = null;

            // Without an XPath the whole document goes through DataSet.ReadXml, which infers
            // tables itself; the null returned when nothing is inferred becomes an empty DataTable
            // so the renaming loop always has a table.
            if (xPathToTable == null)
            {
                // No table selection criteria provided, assume root is the correct table!
                var doc = ConvertJsonToXml(json, troublesomeJSONKeyPatcher);
                dt = ConvertXmlDocToDataTable(doc) ?? new DataTable();
            }
            else
            {
                // Selection criteria provided
                var doc = ConvertJsonToXml(json, troublesomeJSONKeyPatcher);
                // With an XPath, each matched node becomes one row through AutoConvertToDataTable,
                // which turns a null node sequence into a table with no rows.
                var nodes = doc.SafeSelectNodes(xPathToTable);
                dt = AutoConvertToDataTable(nodes);
            }
            // Runs on both routes after the table is built, so names from ReadXml and from node
            // conversion are cleaned the same way.
            foreach (DataColumn dc in dt.Columns)
            {
                dc.ColumnName = Json.RemoveAnyXmlSpecificNaming(dc.ColumnName);
            }
            return dt;
        }

        public DataTable ConvertXmlDocToDataTable(XmlDocument doc)
        {
            // DataSet.ReadXml infers the schema from the document's structure; only the first
            // inferred table is returned, and any further tables it infers from nested elements
            // are dropped.
            var set = new DataSet();

            var settings = new XmlReaderSettings();
            // DTD processing is prohibited, so a document type declaration makes reading fail
            // instead of being processed; reading starts at DocumentElement.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            using (var rr = new XmlNodeReader(doc.DocumentElement))
            {
                using (var reader = XmlReader.Create(rr, settings))
                {
                    set.ReadXml(reader);
                    reader.Close();
                }
            }
            // Null, not an empty table, when nothing was inferred; ConvertJsonToDataTable replaces
            // that null with an empty table.
            return set.Tables.Count > 0 ? set.Tables[0] : null;
        }

        public DataTable AutoConvertToDataTable(IEnumerable<XmlNode> nodes,
                                                IEnumerable<Selector> selectors = null)
        {
            // A null node sequence yields an empty table with no columns.
            if (nodes == null)
            {
                nodes = Enumerable.Empty<XmlNode>();
            }
            var dt = new DataTable();
            // Holds mapping from XmlNode > DataRow for the autogenned table to be used if the user has selectors
            var rowsInAutoGennedTable = new Dictionary<XmlNode, DataRow>();
            // Each node gets its own row, and ProcessNode adds columns as it meets new child
            // names, so rows built before a column appeared hold DBNull there. The row is
            // remembered per node so selectors can later fill that same row.
            foreach (var node in nodes)
            {
                var dr = dt.NewRow();
                rowsInAutoGennedTable[node] = dr;
                ProcessNode(dt, dr, node);
                dt.Rows.Add(dr);
            }
            // Hyphens become underscores only after all rows are built, so ProcessNode always
            // works with raw names; e.g. a column order-id_x becomes order_id_x. Selector names
            // are matched against these renamed columns.
            foreach (DataColumn col in dt.Columns)
            {
                col.ColumnName = col.ColumnName.Replace("-", "_");
            }

            // If the user has provided selectors as well, apply them to the autogenned table. This is always going to be a better way
            // than <dara all_the_data_explicitly...> and is actually quite useful
            if (selectors != null)
            {
                foreach (var col in selectors.Select(a => a.Name))
                {
                    if (dt.Columns.Contains(col))
                    {
                        dt.Columns.Remove(col);
                    }
                }
                // Rows already exist, so the row creator only looks each node up. nodes is
                // enumerated again here, so it must yield the same XmlNode objects as in the first
                // pass or the lookup throws KeyNotFoundException. No namespace manager is passed.
                ApplySelectors(dt, _logger, node => rowsInAutoGennedTable[node], nodes, selectors, null);
            }

            return dt;
        }

        public DataTable ConvertToDataTable(IEnumerable<XmlNode> nodes,
                                            IEnumerable<Selector> selectors,
                                            XmlNamespaceManager xmlNamespaceManager)
        {
            // Without selectors the table shape is inferred from the nodes, and the namespace
            // manager is not used.
            if (selectors == null)
            {
                return AutoConvertToDataTable(nodes);
            }
            if (nodes == null)
            {
                nodes = Enumerable.Empty<XmlNode>();
            }
            var dt = new DataTable();

            // Each node gets a fresh row that is added to the table before ApplySelectors fills
            // its cells, so the table ends with one row per node in input order.
            ApplySelectors(dt, _logger, node =>
            {
                var dr = dt.NewRow();
                dt.Rows.Add(dr);
                return dr;
            }, nodes, selectors, xmlNamespaceManager);
            return dt;
        }

        ///<summary>
        /// Applies a set of selectors to a set of XmlNode, each time creating a new DataRow from the row creator function
        ///</summary>
        private static void ApplySelectors(DataTable dt,
                                           IQwcLogger logger,
                                           Func<XmlNode, DataRow> rowCreator,
                                           IEnumerable<XmlNode> nodes,
                                           IEnumerable<Selector> selectors,
                                           XmlNamespaceManager xmlNamespaceManager)
        {
            if (nodes == null)
            {
                nodes = Enumerable.Empty<XmlNode>();
            }

            // Add missing columns, this may occur when the input data is not predictable in its "shape" but user has provided selectors anyway
            foreach (var sel in selectors)
            {
                // Columns are created before any row is filled, so every selector name has a
                // column when cells are assigned; a repeated selector name reuses the column made
                // for its first occurrence.
                var selName = sel.Name;
                if (!dt.Columns.Contains(selName))
                {
                    var dc = dt.Columns.Add(selName, typeof (object));
                    if (sel.Type != null)
                    {
                        dc.EXT_SetDataColumnTag(sel.Type.Value, sel.FormatString);
                    }
                    if (sel.Renderer != null)
                    {
                        dc.EXT_SetDataColumnRenderer(sel.Renderer);
                    }
                }
            }

            // Now iterate over each node creating each row
            foreach (var node in nodes)
            {
                // The row creator decides whether the row is new or already in the table; this
                // loop only assigns cells.
                var dr = rowCreator.Invoke(node);
                // Process row
                foreach (var selector in selectors)
                {
                    // Only SelectorXPath and SelectorFunction produce values; any other Selector
                    // subtype still gets its column but its cells stay DBNull. When two selectors
                    // share a name, the later one's value wins.
                    if (selector is SelectorXPath)
                    {
                        var selXP = selector as SelectorXPath;
                        // XPath selectors receive the logger and the namespace manager as well as
                        // the node.
                        dr[selector.Name] = selXP.GetValue(logger, node, xmlNamespaceManager);
                    }
                    else if (selector is SelectorFunction)
                    {
                        var selF = selector as SelectorFunction;
                        // Function selectors are invoked with the node and the namespace manager,
                        // which is null on the AutoConvertToDataTable path.
                        dr[selector.Name] = selF.GetValue.Invoke(node, xmlNamespaceManager);
                    }
                }
            }
        }

        public DataTable FlattenToDataTable(IEnumerable<XmlNode> nodes)
        {
            // A new Flattener is made for every call, so no state carries over between calls.
            var f = new Flattener();
            return f.Flatten(nodes);
        }
        public void SetAllRowValues(DataTable dt, string columnName, object columnValue)
        {
            // A missing column is ignored; otherwise every existing row gets the same value.
            if (!dt.Columns.Contains(columnName))
            {
                return; // Nothing to do
            }
            foreach (DataRow dr in dt.Rows)
            {
                dr[columnName] = columnValue;
            }
        }

        #endregion

        #region Private methods

        /// <summary> Called by method AutoConvertToDataTable. Loops through
        /// the child elements of an Xml node extracting textual values into
        /// the given row, adding columns to the datatable as necessary. </summary>
        private void ProcessNode(DataTable dt, DataRow dr, XmlNode node)
        {
            // Each direct child is read at most two levels deeper. Example: <a x="1">t</a> gives
            // a_x=1 and a=t; <b><c>2</c></b> gives only b_c=2; <d><e><f>3</f></e></d> gives
            // d_e_f=3 and also d=3, because bFlatValue is set only when some grandchild element
            // holds no elements.
            foreach (XmlNode child in node)
            {
                // Columns are keyed by element name, so repeated children with the same name
                // overwrite one another within a row, the last one winning.
                var sTable = child.Name;
                var bFlatValue = false;
                if (child.Attributes != null)
                {
                    /* process attributes first and set any values */
                    foreach (XmlAttribute attrib in child.Attributes)
                    {
                        // Attribute columns are named child_attribute and are written whatever the
                        // child's content.
                        var sColName = sTable + "_" + attrib.Name;
                        AddColumnIfNec(dt.Columns, sColName);
                        dr[sColName] = attrib.Value;
                    }
                }
                foreach (XmlNode elNode in child.ChildNodes)
                {
                    if (elNode is XmlElement)
                    {
                        var containedXmlElement = false;
                        var sCol = sTable + "_" + elNode.Name;
                        // One level further down, element children give
                        // child_grandchild_greatgrandchild columns holding their full InnerText,
                        // so anything deeper is flattened to text.
                        foreach (XmlNode potentialXmlElementNode in elNode.ChildNodes)
                        {
                            if (potentialXmlElementNode.NodeType == XmlNodeType.Element)
                            {
                                var potentialXmlElementNode2 = potentialXmlElementNode as XmlElement;
                                containedXmlElement = true;
                                var sCol2 = sCol + "_" + potentialXmlElementNode2.Name;
                                AddColumnIfNec(dt.Columns, sCol2);
                                dr[sCol2] = potentialXmlElementNode2.InnerText;
                            }
                        }
                        // A grandchild with no element children is stored as child_grandchild text
                        // and marks the child as already represented, so no plain child column is
                        // written.
                        if (!containedXmlElement)
                        {
                            AddColumnIfNec(dt.Columns, sCol);
                            dr[sCol] = elNode.InnerText;
                            bFlatValue = true;
                        }
                    }
                }
                // The child's own column is written when no flat grandchild value was found: leaf
                // elements, elements with only attributes, and those whose grandchildren all had
                // further elements.
                if (!bFlatValue)
                {
                    AddColumnIfNec(dt.Columns, sTable);
                    // A self-closing element such as <a/> gets null, while <a></a> gets the empty
                    // string from InnerText, so the two stay distinguishable.
                    if (child is XmlElement && ((XmlElement) child).IsEmpty)
                    {
                        dr[sTable] = null;
                    }
                    else
                    {
                        dr[sTable] = child.InnerText;
                    }
                }
            }
        }

        private static void AddColumnIfNec(DataColumnCollection columns, string columnName)
        {
            // The name indexer returns null rather than throwing for an unknown name; new columns
            // get the default string type.
            if (columns[columnName] == null)
            {
                columns.Add(columnName);
            }
        }

        #endregion

        #region OData v4 specific methods

        public DataTable ConvertJsonDirectlyToDataTable(string json)
        {
            // Null or empty input throws ArgumentException. Rows are read only from a top-level
            // value property, so JSON without one gives a table with no columns and no rows.
            if (String.IsNullOrEmpty(json))
            {
                throw new ArgumentException("json was null or empty");
            }
            var jToken = JToken.Parse(json);

            var values = jToken.SelectTokens("value");

            var dt = new DataTable();
            var columns = new List<ColumnInfo>();
            // Columns are collected across every row before data is written, so a property
            // appearing only in a later row still gets a column; all are string-typed, in order of
            // first appearance. Example: value
            // [{"id":1,"address":{"city":"c"}},{"id":2,"tags":["a"]}] gives id, address.city and
            // tags.
            GetColumns(values, columns);
            foreach (var c in columns)
            {
                dt.Columns.Add(c.ColName);
            }
            GetData(values, columns, "", dt);

            return dt;
        }

        private static void GetColumns(IEnumerable<JToken> jTokens, IList<ColumnInfo> columns)
        {
            // Each token selected for value is walked with an empty prefix.
            foreach (var jToken in jTokens)
            {
                GetColumns(jToken, columns, "");
            }
        }

        private static void GetData(IEnumerable<JToken> jTokens, IList<ColumnInfo> columns, string columnPrefix, DataTable dt)
        {
            foreach (var jToken in jTokens)
            {
                GetData(jToken, columns, columnPrefix, dt, null);
            }
        }

        /// <summary>
        /// The properties of each row object become columns; a nested object's properties are
        /// named after it with a "." between ("address.city").
        /// </summary>
        private static void GetColumns(JToken jToken, IList<ColumnInfo> columns, string columnPrefix)
        {
            // Arrays are walked element by element with the same prefix, so all objects of the
            // value array feed one column list; tokens that are neither arrays nor objects add
            // nothing.
            if (jToken is JArray rows)
            {
                foreach (var row in rows)
                {
                    GetColumns(row, columns, columnPrefix);
                }
            }
            else if (jToken is JObject obj)
            {
                foreach (var property in obj.Properties())
                {
                    // Nested objects add no column of their own, only their leaf properties; e.g.
                    // {"a":{"b":{"c":1}}} gives a.b.c.
                    if (property.Value is JObject)
                    {
                        GetColumns(property.Value, columns, columnPrefix + property.Name + ".");
                    }
                    else if (columns.All(c => c.ColName != columnPrefix + property.Name))
                    {
                        // Scalars, nulls and arrays each become one column; the All check scans
                        // the list so a name seen in an earlier row is not added twice.
                        columns.Add(new ColumnInfo(columnPrefix + property.Name));
                    }
                }
            }
        }

        /// <summary>
        /// Each object of an array becomes a row; an array inside a row is kept as its JSON text.
        /// </summary>
        private static void GetData(JToken jToken, IList<ColumnInfo> columns, string columnPrefix, DataTable dt, DataRow dr)
        {
            // Rows are made only for array elements at the top of the walk, where dr is null; an
            // element that is not an object still adds a row with every cell DBNull. An array met
            // while filling a row is not expanded into rows.
            if (jToken is JArray rows && dr == null)
            {
                foreach (var row in rows)
                {
                    var newRow = dt.NewRow();
                    GetData(row, columns, columnPrefix, dt, newRow);
                    dt.Rows.Add(newRow);
                }
            }
            else if (jToken is JObject obj && dr != null)
            {
                foreach (var property in obj.Properties())
                {
                    // Nested objects write into the same row under the dotted prefix, matching the
                    // names GetColumns produced.
                    if (property.Value is JObject)
                    {
                        GetData(property.Value, columns, columnPrefix + property.Name + ".", dt, dr);
                    }
                    else if (property.Value is JValue value)
                    {
                        // Scalars are converted with the invariant culture, so 1.5 is stored as
                        // "1.5" and true as "True"; a JSON null gives no value.
                        dr[columnPrefix + property.Name] = value.Value == null ? null : Convert.ToString(value.Value, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Arrays are stored as compact JSON text, e.g. ["a","b"] in one cell.
                        dr[columnPrefix + property.Name] = property.Value.ToString(Newtonsoft.Json.Formatting.None);
                    }
                }
            }
        }

        /// <summary>
        /// Columns come from the caller's ODataV4JsonColumn list, in its order, and GetValue reads
        /// every cell from the row token along that column's path.
        /// </summary>
        public DataTable ConvertJTokenDirectlyToDataTable(IList<ODataV4JsonColumn> columns, JToken jToken, int maxRowCount)
        {
            var dt = new DataTable();
            foreach (var c in columns)
            {
                dt.Columns.Add(c.Name);
            }

            var jsonRows = GetJsonRows(jToken);

            foreach (var row in jsonRows)
            {
                // The limit is checked before each row is added: maxRowCount 0 gives an empty
                // table, 2 stops after two rows, and a negative value never matches so every row
                // is kept.
                if (dt.Rows.Count == maxRowCount)
                {
                    break;
                }
                var dr = dt.NewRow();
                foreach (var column in columns)
                {
                    dr[column.Name] = GetValue(column, 0, row);
                }
                dt.Rows.Add(dr);
            }
            return dt;
        }

        public DataTable ConvertJTokenCollectionDirectlyToDataTable(IList<ODataV4JsonColumn> columns, string idColumnName,
            string collectionColumnName, JToken jToken, int maxRowCount)
        {
            var dt = new DataTable();

            // SingleOrDefault throws InvalidOperationException if two columns share the name; no
            // match leads to the APIConnectorException below.
            var idColumn = columns.SingleOrDefault(c => c.Name == idColumnName);

            if (idColumn == null)
            {
                throw new APIConnectorException("'" + idColumnName + "' is not available in the returned data", this);
            }
            // The id column must be a single value and the collection column must be a collection;
            // otherwise an APIConnectorException names the offending column.
            if (idColumn.IsCollection)
            {
                throw new APIConnectorException("'" + idColumn.Name + "' is not a suitable id column as it represents a collection", this);
            }

            var collectionColumn = columns.SingleOrDefault(c => c.Name == collectionColumnName);
            if (collectionColumn == null)
            {
                throw new APIConnectorException("'" + collectionColumnName + "' is not available in the returned data", this);
            }
            if (!collectionColumn.IsCollection)
            {
                throw new APIConnectorException("'" + collectionColumn.Name + "' does not represent a collection", this);
            }

            // The output holds the id column followed by the collection's sub-columns; the
            // collection column itself gets no cell.
            dt.Columns.Add(idColumn.Name);
            foreach (var c in collectionColumn.CollectionColumns)
            {
                dt.Columns.Add(c.Name);
            }

            var jsonRows = GetJsonRows(jToken);

            foreach (var row in jsonRows)
            {
                JToken idColumnJToken = row;
                // The path is walked with null propagation, so a missing segment leaves the id
                // null instead of throwing.
                foreach (var pathBit in idColumn.Path)
                {
                    idColumnJToken = idColumnJToken?[pathBit];
                }
                // Value<string> turns a scalar id such as 42 into "42".
                var id = idColumnJToken?.Value<string>();

                JToken collectionColumnJToken = row;
                foreach (var pathBit in collectionColumn.Path)
                {
                    collectionColumnJToken = collectionColumnJToken?[pathBit];
                }

                // Parents whose collection is missing or empty contribute no rows.
                if (collectionColumnJToken != null)
                {
                    foreach (var child in collectionColumnJToken.Children())
                    {
                        // Break only leaves the inner loop, but once the count reaches maxRowCount
                        // every later parent breaks on its first child, so the total is capped.
                        // Example: limit 3 with two parents of two children each gives p1 c1, p1
                        // c2, p2 c1.
                        if (dt.Rows.Count == maxRowCount)
                        {
                            break;
                        }
                        var dr = dt.NewRow();
                        // Every child row repeats its parent's id, linking the flattened rows back
                        // to the parent.
                        dr[idColumn.Name] = id;
                        foreach (var column in collectionColumn.CollectionColumns)
                        {
                            // Sub-column paths are walked from the child token with their first
                            // segment skipped (pathSkipCount 1).
                            dr[column.Name] = GetValue(column, 1, child);
                        }
                        dt.Rows.Add(dr);
                    }
                }
            }
            return dt;
        }

        private static JEnumerable<JToken> GetJsonRows(JToken jToken)
        {
            // Rows come from a top-level value array when present, so {"value":[{...},{...}]}
            // gives two rows; a token without value, such as {"id":5}, is treated as one row.
            var values = jToken.SelectTokens("value");
            JEnumerable<JToken> jsonRows;
            if (values.Any())
            {
                jsonRows = values.First().Children();
            }
            else
            {
                jsonRows = new JEnumerable<JToken>(new List<JToken>{ jToken });
            }
            return jsonRows;
        }

        private static string GetValue(ODataV4JsonColumn column, int pathSkipCount, JToken jToken)
        {
            // Never throws: collection columns get the column's placeholder text, Binary,
            // BinaryValue and GeographyPoint get a fixed marker string, and any failure while
            // reading becomes an error marker naming the type.
            try
            {
                if (column.IsCollection)
                {
                    return column.GetCollectionPlaceholder();
                }

                if (column.Type == "Binary" || column.Type == "BinaryValue")
                {
                    return "[Support for '" + column.Type + "' not yet implemented]";
                }
                if (column.Type == "GeographyPoint")
                {
                    return "[Support for '" + column.Type + "' not yet implemented]";
                }

                JToken finalJToken = jToken;
                // A missing segment at any level leaves the result null; pathSkipCount drops
                // leading segments the caller has already walked past.
                foreach (var pathBit in column.Path.Skip(pathSkipCount))
                {
                    finalJToken = finalJToken?[pathBit];
                }

                // Value<string> turns scalars into text; a non-scalar token at the end of the path
                // throws and is caught below.
                return finalJToken == null ? null : finalJToken.Value<string>();
            }
            catch (Exception)
            {
                return "[Error getting value for '" + column.Type + "']";
            }
        }

        #endregion
    }
}
