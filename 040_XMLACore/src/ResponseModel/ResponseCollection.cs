/*
 * Wraps a rowset response: the root element in the rowset namespace, whose repeated row elements
 * each become one T.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    [XmlRoot("root", Namespace = "urn:schemas-microsoft-com:xml-analysis:rowset")]
    public class ResponseCollection<T>
    {
        [XmlElement("row")]
        public List<T> List { get; set; }
    }
}
