using Newtonsoft.Json.Linq;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Formats a table result can be returned in; Raw passes the response through unconverted.
    /// </summary>
    public enum eResponseFormat
    {
        TabSeparatedFile,
        CommaSeparatedFile,
        HtmlTable,
        QvxFile,
        Xml,
        Json,
        Raw
    }
}
