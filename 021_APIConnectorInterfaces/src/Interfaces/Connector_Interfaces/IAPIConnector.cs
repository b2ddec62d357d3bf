using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Tables_and_Data.Parameters;

namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// The contract every connector implements: metadata, price band, table list and table
    /// requests.
    /// </summary>
    public interface IAPIConnector : IAPIConnectorMetaData , IPriceBand 
    {
        /// <summary>
        /// This gets called when the server loads your library.  You can use the host services object to perform things like connecting to the local cache, connecting to local user settings.   Note:  For better performance you may want to only connect to these things when needed - so store the host object in a private member rather than local variable if you intend to use the host object outside this method.
        /// 
        /// </summary>
        /// <param name="host"></param>
        void Initialise(IAPIConnectorServices host,IConnectorContext connectorContext);

        IConnectorContext ConnectorContext { get;  }

        /// <summary>
        /// Lists the tables this connector offers and their parameters.
        /// </summary>
        TableSet GetTableSet();

        /// <summary>
        /// Checks a request's parameters before any data is fetched.
        /// </summary>
        void OnValidateTable(RequestPackage rp);
        /// <summary>
        /// Produces the table data for the request; additionalInfo may be null.
        /// </summary>
        void OnRequestTable(RequestPackage rp, AdditionalInfo additionalInfo = null);
    }
}
