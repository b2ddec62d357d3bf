namespace APIConnectorInterfaces.Interfaces.Connector_Interfaces
{
    /// <summary>
    /// Advanced - for connectors where the desired fields depend on script input.
    /// </summary>
    public interface IAddAdditionalScriptBasedFields
    {
        /// <summary>
        /// A computed column will generate values passed to us here.
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="qualifier"></param>
        /// <returns></returns>
        string[] GetAdditionalFields(string tableName, string columnName, string qualifier);
    }

}
