/*
 * Wraps XmlNode.SelectNodes so callers always get a list, even for a null result, which becomes an
 * empty list. The selected nodes are copied into a List of XmlNode, so the set is fixed and can be
 * indexed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace APIConnectorInterfaces
{
    public static class XmlNodeExtensions
    {
        public static IList<XmlNode> SafeSelectNodes(this XmlNode xmlNode, string xpath)
        {
            var nodes = xmlNode.SelectNodes(xpath);
            return SafeGetNodes(xmlNode, nodes);
        }

        public static IList<XmlNode> SafeSelectNodes(this XmlNode xmlNode, string xpath, XmlNamespaceManager namespaceManager)
        {
            var nodes = xmlNode.SelectNodes(xpath, namespaceManager);
            return SafeGetNodes(xmlNode, nodes);
        }
        
        private static IList<XmlNode> SafeGetNodes(XmlNode xmlNode, XmlNodeList nodes)
        {
            if (nodes == null)
            {
                return Enumerable.Empty<XmlNode>().ToList();
            }

            // OfType keeps only XmlNode items, and ToList evaluates the selection once.
            return nodes.OfType<XmlNode>().ToList();
        }
    }
}
