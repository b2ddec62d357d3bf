/*
 * Pairs an eDataType value with a date format string.
 */
using APIConnectorInterfaces.Tables_and_Data;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public class DataTypeInfo
    {
        public eDataType DataType { get; set; }

        public string DateFormat { get; set; }
    }
}
