/*
 * Holds one function rowset row; each XmlElement attribute binds a property to the upper-case
 * column element that XmlSerializer reads, and missing elements leave properties at their
 * defaults.
 */
using System;
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Function
    {
        [XmlElement("FUNCTION_NAME")]
        public string FunctionName { get; set; }

        [XmlElement("DESCRIPTION")]
        public string Description { get; set; }

        [XmlElement("PARAMETER_LIST")]
        public string ParamList { get; set; }

        [XmlElement("RETURN_TYPE")]
        public string ReturnType { get; set; }

        [XmlElement("ORIGIN")]
        public string Origin { get; set; }

        [XmlElement("INTERFACE_NAME")]
        public string InterfaceName { get; set; }

        [XmlElement("OBJECT")]
        public string Object { get; set; }

        /// <summary>
        /// An absent HELP_CONTEXT leaves 0, while non-numeric text makes XmlSerializer throw.
        /// </summary>
        [XmlElement("HELP_CONTEXT")]
        public int HelpContext { get; set; }

        [XmlElement("CAPTION")]
        public string Caption { get; set; }
    }

}
