namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// Whether the columns of a table are fixed or depend on its input parameters.
    /// </summary>
    public enum eSchemaColumnMode
    {
        ColumnsFixed,
        /// <summary>
        /// The column set can only be known once parameter values are given.
        /// </summary>
        ColumnsDependOnInputParameters
    }
    
}
