/*
 * Turns Atom or OData XML feed pages into DataTable rows, writes them through a RequestPackage,
 * and reads paging and count details from the same documents. A caller builds a namespace manager
 * with GetNameSpaceManager, then calls Write once per page. It passes one rowCount by reference,
 * so maxResults caps the total across all pages. UpdateProgress reports progress and GetNextUrl
 * finds the following page. Each entry becomes one row, and columns are added as new names appear,
 * so tables from different pages can have different columns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using APIConnectorInterfaces.Interfaces;
using System.Diagnostics.CodeAnalysis;
using Newtonsoft.Json.Linq;

namespace APIConnectorInterfaces
{
    public static class ODataHelper
    {
        [ExcludeFromCodeCoverage]
        public static XmlNamespaceManager GetNameSpaceManager(XmlNameTable xmlNameTable)
        {
            // The XPath expressions in this class use the prefixes x (Atom) and m and m2 (the two
            // OData metadata namespaces).
            var nsmgr = new XmlNamespaceManager(xmlNameTable);

            nsmgr.AddNamespace("app", "http://www.w3.org/2007/app");
            nsmgr.AddNamespace("x", "http://www.w3.org/2005/Atom");
            nsmgr.AddNamespace("m", "http://schemas.microsoft.com/ado/2007/08/dataservices/metadata");
            nsmgr.AddNamespace("m2", "http://docs.oasis-open.org/odata/ns/metadata");

            return nsmgr;
        }

        public static readonly string AcceptContentTypeNotSpecified = string.Empty;

        public static readonly string AcceptContentTypeJson = "application/json";

        public static readonly string AcceptContentTypeXml = "application/xml";

        public static readonly string[] AcceptContentTypes = new[] {
            AcceptContentTypeNotSpecified,
            AcceptContentTypeXml,
            "application/atom+xml",
            AcceptContentTypeJson
        };

        public static bool Write(RequestPackage r, int? maxResults, XmlDocument doc, XmlNamespaceManager ns, ref int rowCount, Action<DataTable> onBeforeWriteTableToOutput = null)
        {
            // //x:entry selects every Atom entry anywhere in the document.
            return Write(r, maxResults, doc, ns, "//x:entry", ref rowCount, onBeforeWriteTableToOutput);
        }

        public static bool Write(RequestPackage r, int? maxResults, XmlDocument doc, XmlNamespaceManager ns, string xPath, ref int rowCount, Action<DataTable> onBeforeWriteTableToOutput = null)
        {
            var entries = doc.SafeSelectNodes(xPath, ns);
            // Example: with maxResults 100, 95 rows already written and 20 entries on this page,
            // max is 5. Without maxResults, every entry on the page is written.
            var max = maxResults.HasValue ? Math.Min(entries.Count, maxResults.Value - rowCount) : entries.Count;

            // Returns true when nothing is left to write, either because the cap is reached or
            // because the page has no entries. After writing a table, the method returns false.
            if (max == 0) return true;

            var entriesToWrite = new List<XmlNode>();
            for (var i = 0; i < max; i++)
            {
                var entry = entries[i];
                entriesToWrite.Add(entry);
            }
            using (var dt = new DataTable())
            {
                foreach (var entry in entriesToWrite)
                {
                    var row = dt.NewRow();

                    // The Atom elements id, title, summary and updated become columns only for
                    // entries that contain them.
                    if (entry.SelectSingleNode("x:id", ns) != null)
                        SafeAddToRow(dt, row, "id", entry.SelectSingleNode("x:id", ns).InnerText);

                    if (entry.SelectSingleNode("x:title", ns) != null)
                        SafeAddToRow(dt, row, "title", entry.SelectSingleNode("x:title", ns).InnerText);

                    if (entry.SelectSingleNode("x:summary", ns) != null)
                        SafeAddToRow(dt, row, "summary", entry.SelectSingleNode("x:summary", ns).InnerText);

                    if (entry.SelectSingleNode("x:updated", ns) != null)
                        SafeAddToRow(dt, row, "updated", entry.SelectSingleNode("x:updated", ns).InnerText);

                    // A link adds a column only if its type matches, and it has a non-empty title
                    // and href; other links are ignored.
                    var entryLinks = entry.SafeSelectNodes("x:link", ns);
                    if (entryLinks.Count > 0)
                    {
                        foreach (var potentialLink in entryLinks)
                        {
                            ProcessLink(dt, row, potentialLink);
                        }
                    }

                    AddProperties(entry, ns, dt, row);

                    dt.Rows.Add(row);
                }

                // rowCount grows by the rows written, so the next Write call for the next page
                // sees the running total.
                rowCount += dt.Rows.Count;

                // The callback receives the complete table just before r.Write, so any change it
                // makes is part of the output.
                onBeforeWriteTableToOutput?.Invoke(dt);

                r.Write(dt);
            }

            return false;
        }

        private static void ProcessLink(DataTable dt, DataRow row, XmlNode potentialLink)
        {
            if (IsLink(potentialLink, "application/atom+xml;type=entry"))
            {
                AddLink(dt, row, potentialLink, "Entry");
            }
            else if (IsLink(potentialLink, "application/atom+xml;type=feed"))
            {
                AddLink(dt, row, potentialLink, "Feed");
            }
        }

        private static bool IsLink(XmlNode potentialLink, string type)
        {
            return potentialLink.Attributes["type"] != null && potentialLink.Attributes["type"].Value == type
                   && potentialLink.Attributes["title"] != null && !string.IsNullOrEmpty(potentialLink.Attributes["title"].Value)
                   && potentialLink.Attributes["href"] != null && !string.IsNullOrEmpty(potentialLink.Attributes["href"].Value);
        }

        private static void AddLink(DataTable dt, DataRow row, XmlNode potentialLink, string titlePostfix)
        {
            // Example: a link titled Orders with the entry type gives a column Orders_Entry that
            // holds its href.
            var columnName = potentialLink.Attributes["title"].Value + "_" + titlePostfix;
            var cellValue = potentialLink.Attributes["href"].Value;

            SafeAddToRow(dt, row, columnName, cellValue);
        }

        /// <summary>
        /// A property whose attribute value appears in this list is treated as a collection of
        /// primitive values.
        /// </summary>
        public static readonly string[] PrimitiveTypes = new[] {
            "Collection(Edm.Binary)",
            "Collection(Edm.Boolean)",
            "Collection(Edm.Byte)",
            "Collection(Edm.DateTime)",
            "Collection(Edm.Decimal)",
            "Collection(Edm.Double)",
            "Collection(Edm.Single)",
            "Collection(Edm.Guid)",
            "Collection(Edm.Int16)",
            "Collection(Edm.Int32)",
            "Collection(Edm.Int64)",
            "Collection(Edm.SByte)",
            "Collection(Edm.String)",
            "Collection(Edm.Time)",
            "Collection(Edm.DateTimeOffset)"
        };

        private static void AddProperties(XmlNode entry, XmlNamespaceManager ns, DataTable dt, DataRow row)
        {
            // Properties are looked up directly under the entry, then one level down, first in the
            // m namespace and then in m2. The first match wins.
            var properties = entry.SelectSingleNode("m:properties", ns);

            if (properties == null)
            {
                properties = entry.SelectSingleNode("*/m:properties", ns);
            }

            if (properties == null)
            {
                properties = entry.SelectSingleNode("m2:properties", ns);
            }

            if (properties == null)
            {
                properties = entry.SelectSingleNode("*/m2:properties", ns);
            }

            if (properties == null)
            {
                return; // Can happen when OData contains data with new content type (Untyped Cells, Returning Relationship Values)
            }

            foreach (XmlNode property in properties)
            {
                // Only a literal d: prefix is removed; any other prefix stays part of the column
                // name.
                var propertyName = property.Name.Replace("d:", "");
                var alreadyProcessed = false;

                // Element children produce columns named property_child, e.g. Address with City
                // gives Address_City. Primitive collections are the exception.
                if (property.ChildNodes.Count > 0)
                {
                    var multiChildValues = new List<string>();
                    foreach (XmlNode child in property.ChildNodes)
                    {
                        if (child.NodeType == XmlNodeType.Element)
                        {
                            var xmlChildName = child.Name.Replace("d:", "");
                            var childPropertyName = propertyName + "_" + xmlChildName;

                            // A property counts as a primitive collection when any of its
                            // attribute values is in PrimitiveTypes. Example: Tags of type
                            // Collection(Edm.String) with items a, b and c gives a single Tags
                            // cell of a,b,c.
                            var isText = property.Attributes?.Cast<XmlAttribute>().Where(attribute => PrimitiveTypes.Contains(attribute.InnerText)).Any() == true;
                            if (isText) multiChildValues.Add(child.InnerText);
                            else SafeAddToRow(dt, row, childPropertyName, child.InnerText);
                            alreadyProcessed = true;
                        }
                    }

                    // A collection of primitive values is added as a comma-separated list
                    if(multiChildValues.Count > 0) SafeAddToRow(dt, row, propertyName, string.Join(",", multiChildValues));
                }

                // Properties with no element children, whether text-only or empty, store their
                // inner text as the cell value.
                if (!alreadyProcessed)
                {
                    SafeAddToRow(dt, row, propertyName, property.InnerText);
                }
            }
        }

        /// <summary>
        /// A column is added the first time its name is seen, so each distinct name across all
        /// entries becomes one column, and rows without that value leave it empty.
        /// </summary>
        private static void SafeAddToRow(DataTable dt, DataRow row, string columnName, string value)
        {
            if (!dt.Columns.Contains(columnName))
            {
                dt.Columns.Add(columnName);
            }

            row[columnName] = value;
        }

        [ExcludeFromCodeCoverage]
        public static void UpdateProgress(IProgress progress, XmlDocument doc, XmlNamespaceManager ns, int? maxResults, int rowCount)
        {
            var totalCount = 0;
            var gotTotalCount = false;
            // m:count holds the total entry count when the response includes one.
            var countEl = doc.SelectSingleNode("//m:count", ns);

            if (countEl != null && !string.IsNullOrEmpty(countEl.InnerText))
            {
                gotTotalCount = int.TryParse(countEl.InnerText, out totalCount);
            }

            if (gotTotalCount)
            {
                // Example: a count of 5000 with maxResults 1000 reports 1000 as the total. Without
                // a parsable count, the total passed is 0 and the message shows only the rows so
                // far.
                var total = maxResults.HasValue
                                ? Math.Min(maxResults.Value, totalCount)
                                : totalCount;

                progress.Set(total, rowCount, "Downloaded " + rowCount + " of " + total + " rows");
            }
            else
            {
                progress.Set(0, rowCount, "Downloaded " + rowCount + " rows");
            }
        }

        public static string GetNextUrl(XmlDocument doc, XmlNamespaceManager ns)
        {
            // Returns the href of the first link with rel next anywhere in the document. Null
            // means there is no such link or its href is empty.
            var linkEl = doc.SelectSingleNode("//x:link[@rel='next']", ns);
            if (linkEl != null)
            {
                var href = linkEl.Attributes["href"].Value;
                if (!string.IsNullOrEmpty(href))
                {
                    return href;
                }
            }
            return null;
        }
    }
}
