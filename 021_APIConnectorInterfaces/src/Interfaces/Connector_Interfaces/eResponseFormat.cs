/*
 * Lists response formats along with alias names. Because raw = Raw sets the running value back to
 * 6, NativeTable, TableWriter, Helix and Streamed continue at 7, 8, 9 and 10.
 */
using Newtonsoft.Json.Linq;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    public enum eResponseFormat
    {
        TabSeparatedFile,
        CommaSeparatedFile,
        HtmlTable,
        QvxFile,
        Xml,
        Json,
        Raw,
        Tab = TabSeparatedFile,
        TSV = TabSeparatedFile,
        CSV = CommaSeparatedFile,
        Csv = CommaSeparatedFile,
        Html = HtmlTable,
        HTML = HtmlTable,
        QVX = QvxFile,
        XML = Xml,
        JSON = Json,
        raw = Raw,
        NativeTable,
        TableWriter,
        Helix,
        Streamed
    }
}
