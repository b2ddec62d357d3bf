namespace APIConnectorInterfaces.Interfaces
{
    /// <summary>
    /// Allows filtering connectors, such as whether to actually load an APIConnector.
    /// </summary>
    public interface IConnectorFilter
    {

        /// <summary>
        /// whther to include a connector
        /// </summary>
        /// <param name="connectorId"></param>
        /// <returns>true to allow</returns>
        bool Allow(string connectorId);
    }
}
