/*
 * Pairs one page of data as a DataTable with a link to the next page.
 */
using System.Data;

namespace APIConnectorInterfaces.Interfaces.Connector_Services
{
    public interface IDataResult
    {
        DataTable DataTable { get; }

        string NextPageLink { get; }
    }
}
