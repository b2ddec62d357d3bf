/*
 * Describes one schema by name, restrictions and description, all held as plain strings.
 */
using System.Xml.Serialization;

namespace XMLA.Core.ResponseModel
{
    public class Schema
    {

        public string SchemaName { get; set; }
        public string Restrictions { get; set; }
        public string Description { get; set; }
    }
}
