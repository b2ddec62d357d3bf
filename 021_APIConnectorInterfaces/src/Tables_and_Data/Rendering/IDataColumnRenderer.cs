using System.Linq;

namespace APIConnectorInterfaces.Tables_and_Data.Rendering
{
    /// <summary>
    /// Implement to provde custom HTML for a data table cell when the HTML is requested.   For example, HTML for a pie chart, or an email hyperlink, or a JSON viewer.
    /// 
    /// You need to return an HTML snippet, not the entire HTML page.
    /// </summary>
    public interface IDataColumnRenderer
    {
        /// <param name="cellValue">The actual raw row value from the cell in the table.</param>
        /// <returns>A block of HTML to insert into the table in the HTML table view when a user requests the HTML table to be seen</returns>
        string CreateHtml(object cellValue);

        /// <summary>
        /// Whether the HTML created may contain sensitive content.
        /// </summary>
        bool MayCreateSensitiveContent { get; }

    }
}
