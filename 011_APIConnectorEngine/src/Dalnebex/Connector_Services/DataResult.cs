/*
 * Carries one page of results: the table plus an optional link to the next page, null when built
 * with the table alone.
 */
using System.Data;
using APIConnectorInterfaces.Interfaces.Connector_Services;

namespace APIConnectorEngine.Dalnebex.Connector_Services
{
    public class DataResult : IDataResult
    {
        public DataTable DataTable { get; }
        public string NextPageLink { get; }

        public DataResult(DataTable dataTable) : this(dataTable, null)
        {
        }

        public DataResult(DataTable dataTable, string nextPageLink)
        {
            DataTable = dataTable;
            NextPageLink = nextPageLink;
        }
    }
}
