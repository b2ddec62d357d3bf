/*
 * Names one set with its catalog, cube and scope, all kept as strings.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Set
    {
        public string CatalogName { get; set; }
        public string CubeName { get; set; }
        public string SetName { get; set; }
        public string Scope { get; set; }
    }

}
