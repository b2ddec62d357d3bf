using System;
using System.Collections.Generic;
using System.Xml;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Tool that can keep track of a list of values that should be unique
    /// and check return false is a value is not unique
    /// </summary>
    public class ColumnValueChecker
    {
        /// <summary>
        /// Chosen once in the constructor; with no XPath every node counts as unique.
        /// </summary>
        private readonly Func<XmlNode, bool> _check = null;
        /// <summary>
        /// A List makes each lookup linear, so checking n nodes costs about n²/2 comparisons.
        /// </summary>
        private readonly List<string> allColumnValues = new List<string>();

        /// <summary>
        /// Create a checker that records the value of a column.
        /// Two xmlnodes are considered to be the same if they have the
        /// same value in this column
        /// </summary>
        public ColumnValueChecker(string uniqueColumnXPath)
        {
            if (string.IsNullOrEmpty(uniqueColumnXPath))
            {
                _check = (xmlNode) => true;
                return;
            }

            _check = (xmlNode) =>
            {
                var columnNode = xmlNode.SelectSingleNode(uniqueColumnXPath);
                // Nodes missing the column or holding an empty value are never recorded and always
                // count as unique.
                if (columnNode == null || string.IsNullOrEmpty(columnNode.InnerText))
                    return true;

                var val = columnNode.InnerText;
                // The first occurrence is recorded and passes; every later node with the same text
                // fails.
                if (allColumnValues.Contains(val))
                    return false;

                allColumnValues.Add(val);
                return true;
            };
        }

        /// <summary>
        /// Check the node for uniqueness
        /// </summary>
        public bool IsUnique(XmlNode node)
        {
            return _check(node);
        }
    }
}
