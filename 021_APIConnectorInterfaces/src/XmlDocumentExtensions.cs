/*
 * Wraps XmlDocument.SelectNodes so callers always get a list. A null result becomes an empty list,
 * and any other result is copied into a List of XmlNode that can be counted and indexed without
 * null checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace APIConnectorInterfaces
{
    public static class XmlDocumentExtensions
    {
        public static IList<XmlNode> SafeSelectNodes(this XmlDocument xmlDocument, string xpath)
        {
            var nodes = xmlDocument.SelectNodes(xpath);
            return SafeGetNodes(xmlDocument, nodes);
        }

        public static IList<XmlNode> SafeSelectNodes(this XmlDocument xmlDocument, string xpath, XmlNamespaceManager namespaceManager)
        {
            var nodes = xmlDocument.SelectNodes(xpath, namespaceManager);
            return SafeGetNodes(xmlDocument, nodes);
        }
        
        private static IList<XmlNode> SafeGetNodes(XmlDocument xmlDocument, XmlNodeList nodes)
        {
            if (nodes == null)
            {
                return Enumerable.Empty<XmlNode>().ToList();
            }

            // ToList runs the selection once, so the set of nodes is fixed when the method
            // returns.
            return nodes.OfType<XmlNode>().ToList();
        }
    }
}
