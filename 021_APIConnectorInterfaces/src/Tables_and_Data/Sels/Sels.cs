/*
 * Selector types for reading values from XML and JSON. DualSelectorXPath tries its first XPath and
 * falls back to XPath2 when the first gives null or an empty string. JsonSelector is an immutable
 * description of a named JSON field with a data type and an optional format string.
 * SelectorExtensions appends selectors to a list and returns that same list, so calls can be
 * chained.
 */
using APIConnectorInterfaces.Interfaces.Connector_Services;

using System.Collections.Generic;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using static System.Environment;

namespace APIConnectorInterfaces.Tables_and_Data.Sels
{
    [DebuggerDisplay("XPath={XPath}, XPath2={XPath2}, DefaultValue={DefaultValue}")]
    public class DualSelectorXPath : SelectorXPath
    {
        public string XPath2 { get; set; }

        /// <summary>
        /// An empty string from the first path counts as missing, so a node that really holds an
        /// empty value still triggers the XPath2 lookup.
        /// </summary>
        public override string GetValue(IQwcLogger logger, XmlNode n, XmlNamespaceManager xmlNamespaceManager)
        {
            var value = this.GetValueInternal(logger, n, xmlNamespaceManager, XPath);
            if (string.IsNullOrEmpty(value))
            {
                value = this.GetValueInternal(logger, n, xmlNamespaceManager, XPath2);
            }
            return value;
        }
    }

    [DebuggerDisplay("JsonSelector {Name}, DataType={DataType}, FormatString={FormatString}")]
    public class JsonSelector
    {
        public string Name { get; }
        public eDataType DataType { get; }
        public string FormatString { get; }
        public JsonSelector(string name, eDataType dataType) : this(name, dataType, null)
        { }

        public JsonSelector(string name, eDataType dataType, string formatString)
        {
            this.Name = name;
            this.DataType = dataType;
            this.FormatString = formatString;
        }
    }

    public static class SelectorExtensions
    {
        /// <summary>
        /// Both overloads change and return the list they were given, not a copy, so chained calls
        /// all add to one list.
        /// </summary>
        public static List<Sels.Selector> AddSelectors(this List<Sels.Selector> existingList, Selector toAdd)
        {
            existingList.Add(toAdd);
            return existingList;
        }

        public static List<Sels.Selector> AddSelectors(this List<Sels.Selector> existingList, IEnumerable<Selector> toAdd)
        {
            existingList.AddRange(toAdd);
            return existingList;
        }
    }
}
