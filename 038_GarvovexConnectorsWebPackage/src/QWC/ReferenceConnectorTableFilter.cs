/*
 * Table rule for ReferenceConnector: every table is allowed except the three excluded names, and
 * only the five names in IncludedInAddData count toward add-data.
 */
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class ReferenceConnectorTableFilter : ISpecialTableFilter
    {
        private static readonly List<string> ExcludedTables = new List<string>()
        {
            "ReadsLocalFile",
            "WritesLocalFile",
            @"OtherData"
        };

        static readonly List<string> IncludedInAddData = new List<string>
        {
            "AllColumnTypes",
            "AllColumnTypesRandom",
            "AllColumnTypesRandomPaged",
            "AllColumnTypeChecks",
            "DynamicallyPopulatedDropdown"
        };

        public bool Allow(string tableName)
        {
            return !ExcludedTables.Contains(tableName);
        }

        public bool IncludeInAddData()
        {
            // True whenever the included list is non-empty, which it always is with its five
            // names. Emptying the list would stop the whole source from counting toward add-data.
            return IncludedInAddData.Any();
        }

        public bool IncludeInAddData(string tableName)
        {
            return IncludedInAddData.Contains(tableName);
        }
    }
}
