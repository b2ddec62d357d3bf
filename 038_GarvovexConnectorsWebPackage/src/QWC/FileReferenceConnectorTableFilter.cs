/*
 * Table rule for File_ReferenceConnector: every table is allowed except the three excluded names,
 * and neither the source nor any of its tables ever counts toward add-data.
 */
using System.Collections.Generic;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class FileReferenceConnectorTableFilter : ISpecialTableFilter
    {
        private static readonly List<string> ExcludedTables = new List<string>()
        {
            "ReadsLocalFile",
            "WritesLocalFile",
            "OtherData"
        };

        public bool Allow(string tableName)
        {
            return !ExcludedTables.Contains(tableName);
        }

        public bool IncludeInAddData()
        {
            return false;
        }

        public bool IncludeInAddData(string tableName)
        {
            return false;
        }
    }
}
