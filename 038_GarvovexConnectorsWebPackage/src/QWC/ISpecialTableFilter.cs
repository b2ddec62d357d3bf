/*
 * Table-level filter: allows a table by name and reports add-data inclusion either overall or per
 * table.
 */
using System.Collections.Concurrent;
using static APIConnectorInterfaces.Helpers;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public interface ISpecialTableFilter
    {
        bool Allow(string tableName);
        bool IncludeInAddData();
        bool IncludeInAddData(string tableName);
    }
}
