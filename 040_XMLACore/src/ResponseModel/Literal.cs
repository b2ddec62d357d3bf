/*
 * Describes one literal row: its value, characters it may not contain or start with, and its
 * maximum length as an int.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Literal
    {
        public string LiteralName { get; set; }
        public string LiteralValue { get; set; }
        public string LiteralInvalidChars { get; set; }
        public string LiteralInvalidStartingChars { get; set; }
        public int LiteralMaxLength { get; set; }
    }
}
