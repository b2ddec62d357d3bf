using System.Collections.Specialized;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>Allows the connector to return additional parameters to append to the query string for the connector.</summary>
    public interface IAdditionalTableConfig
    {
        /// <summary>
        /// Extra query string parameters to append for the named table.
        /// </summary>
        NameValueCollection GetQueryStringParameters(string table);
    }

}
