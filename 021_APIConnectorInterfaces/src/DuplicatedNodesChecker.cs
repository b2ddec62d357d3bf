using System.Collections.Generic;
using System.Xml;
using APIConnectorInterfaces.Exceptions;

namespace APIConnectorInterfaces
{
    /// <summary>
    /// Drops a row repeated across page boundaries, comparing only each page's first row with the
    /// previous page's last row.
    /// </summary>
    public class DuplicatedNodesChecker
    {
        private string _lastRowOnPrevousPage = "";
        
        public List<XmlNode> RemoveDuplicatedNodes(List<XmlNode> nodes)
        {
            // An empty page leaves the remembered last row unchanged, so the next non-empty page
            // is still compared with it.
            if (nodes.Count > 0)
            {
                if (nodes[0].OuterXml == _lastRowOnPrevousPage) // If the first row on this page is the same as the last row on the last page...
                {
                    nodes.RemoveAt(0); // ...remove it.
                }
                // Re-checked because removing the only row leaves the list empty.
                if (nodes.Count > 0)
                    _lastRowOnPrevousPage = nodes[nodes.Count - 1].OuterXml; // And record the last row of this page so we can remove it from the next page if necessary
            }

            return nodes;
        }
    }
}
