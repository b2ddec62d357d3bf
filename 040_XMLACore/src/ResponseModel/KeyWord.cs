/*
 * Wraps one keyword string under its own property name.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class KeyWord
    {
        public string KeyWordValue { get; set; }
    }
}
