/*
 * One result row whose cells are all kept as strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Row
    {
        public List<string> Cells { get; set; }
    }
}
