/*
 * Extra information for writing out a table: whether it is the only table, and an optional total
 * row count. Empty and SingleTable are shared static instances, and TotalNumberOfRows has a public
 * setter, so assigning it on either instance changes it for every user of that instance.
 */
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;


namespace APIConnectorInterfaces.Tables_and_Data
{
    public class AdditionalWriteTableInfo
    {
        public static readonly AdditionalWriteTableInfo Empty = new AdditionalWriteTableInfo() { IsOnlyOneTable = false, TotalNumberOfRows = null };
        /// <summary>
        /// TotalNumberOfRows is left at its default here, which for int? is null.
        /// </summary>
        public static readonly AdditionalWriteTableInfo SingleTable = new AdditionalWriteTableInfo() { IsOnlyOneTable = true };

        public bool IsOnlyOneTable { get; private set; }
        public int? TotalNumberOfRows { get; set; }
    }
}
