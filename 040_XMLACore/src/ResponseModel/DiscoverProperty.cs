/*
 * Holds one row describing a server property as plain text; without XmlElement attributes,
 * serialization uses the property names as element names.
 */
using System.Xml.Serialization;


namespace XMLA.Core.ResponseModel
{
    public class DiscoverProperty
    {
        public string PropertyName { get; set; }
        public string PropertyDescription { get; set; }
        public string PropertyType { get; set; }
        public string PropertyAccessType { get; set; }
        public string IsRequired { get; set; }
        public string Value { get; set; }
    }
}
