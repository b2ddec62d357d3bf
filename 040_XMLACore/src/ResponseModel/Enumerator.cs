/*
 * Holds one enumeration element row as text fields; lacking XmlElement attributes, any XML mapping
 * uses these property names as element names.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
   public class Enumerator
    {
        public string EnumName { get; set; }
        public string EnumDescription { get; set; }
        public string ElementName { get; set; }
        public string ElementDescription { get; set; }
        public string EnumType { get; set; }
        public string ElementValue { get; set; }
    }
}
