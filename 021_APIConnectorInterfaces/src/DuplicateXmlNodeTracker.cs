/*
 * Remembers the identifiers of XML nodes it has seen and reports whether each new node repeats
 * one. The identity is the whole OuterXml when no id element name is given, or else the inner text
 * of that named child. Identifiers and counts persist across calls, so one instance can filter
 * duplicates over successive batches such as pages. Lookups scan a list, so cost grows linearly
 * with the number of tracked ids.
 */
using System.Collections.Generic;
using System.Xml;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces;

namespace APIConnectorInterfaces
{
    public class DuplicateXmlNodeTracker : IDuplicateXmlNodeTracker
    {
        private readonly string _idElementName;

        public DuplicateXmlNodeTracker(string idElementName)
        {
            _idElementName = idElementName;
        }

        /// <summary>
        /// Leaves the id name null, which selects whole-node comparison in Track.
        /// </summary>
        public DuplicateXmlNodeTracker()
        {
        }

        private readonly IList<string> _duplicateChecker = new List<string>();
        private int _duplicateCount = 0;
        private int _uniqueCount = 0;

        public int DuplicateCount => _duplicateCount;
        public int UniqueCount => _uniqueCount;
        
        /// <summary>
        /// Keeps the first occurrence in input order, and also drops nodes that repeat ones tracked
        /// by earlier calls.
        /// </summary>
        public IList<XmlNode> GetUniques(IEnumerable<XmlNode> nodes)
        {
            List<XmlNode> uniqueNodes = new List<XmlNode>();
            
            foreach (var node in nodes)
            {
                if (!Track(node)) // If not dupe...
                {
                    uniqueNodes.Add(node);
                }
            }

            return uniqueNodes;
        }

        /// <summary>
        /// Returns true for a repeat and false for a new identifier. The OuterXml comparison is
        /// exact, so nodes that differ only in attribute order or whitespace count as distinct.
        /// </summary>
        public bool Track(XmlNode n)
        {
            // If a node id child element name is not provided, then assume the 
            // whole node is the unique identifier
            if (string.IsNullOrEmpty(_idElementName))
            {
                if (!_duplicateChecker.Contains(n.OuterXml))
                {
                    _duplicateChecker.Add(n.OuterXml);
                    _uniqueCount++;
                    return false;
                }
                _duplicateCount++;
                return true; // Was dupe
            }

            // The indexer finds the first direct child element with this name; deeper descendants
            // are not searched. An empty inner text is still a valid identifier.
            var idNode = n[_idElementName];
            if (idNode != null)
            {
                var idString = idNode.InnerText;
                if (!_duplicateChecker.Contains(idString))
                {
                    _duplicateChecker.Add(idString);
                    _uniqueCount++;
                    return false;
                }
                _duplicateCount++;
                return true; // Was dupe
            }

            // A node lacking the id child leaves both counts unchanged and throws.
            throw new APIConnectorException("Cannot find element with name " + _idElementName + " for duplicate tracking in " + n.OuterXml, this); // We couldn't track it, and we don't know whether it's dupe or not
        }
    }
}
