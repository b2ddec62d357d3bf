namespace APIConnectorInterfaces.Tables_and_Data.Parameters
{
    /// <summary>
    /// Lets the connectors/strategies know whether a table is allowed to or required to work with storages such as the disk.
    /// </summary>
    public enum eSpecialTableRequirement
    {
        /// <summary>
        /// Flags that tell the host what storage access a table needs.
        /// </summary>
        WritesDataToDisk,
        ReadsDataFromDisk,
        MayReadDataFromDisk,
        MightAccessLocalHost,

        /// <summary>
        /// For connectors which store incremental state data between requests
        /// </summary>
        CanStoreStateForRelatedTable,
        /// <summary>
        /// This table reads state saved earlier by a related table.
        /// </summary>
        RequiresStoredDataFromRelatedTable,
        AllSelectorsRequired,
        MustStartWithLoadStatement,
        ResourceTable,
        ObjectTypeTable,
        SaveObjectTable,
        AnalyticTable,
        TableWritesToDisk = WritesDataToDisk,
        TableIsReadFromDisk = ReadsDataFromDisk,
    }
}
