/*
 * Links a parameter to a table definition and records, through Mandatory, whether that table
 * requires it.
 */
using System.Xml.Serialization;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces.Tables_and_Data.Parameters {
    public class ParameterOnTable {
        public bool Mandatory { get; set; }
        public TableDefinition Table { get; set; }
        public ParameterBase Parameter { get; set; }
    }
}
