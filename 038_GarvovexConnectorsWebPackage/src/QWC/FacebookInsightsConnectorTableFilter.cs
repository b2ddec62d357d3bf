/*
 * Table rule for FacebookInsightsConnector: every table is allowed except the two excluded names,
 * the source always counts toward add-data, and a table counts when its name starts with page_.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Connectors.WebPackage.QWC
{
    public class FacebookInsightsConnectorTableFilter: ISpecialTableFilter
    {
        private static readonly List<string> ExcludedTables = new List<string>()
        {
            "CustomRequestAsXml",
            "OtherData"
        };

        public bool Allow(string tableName)
        {
            return !ExcludedTables.Contains(tableName);
        }

        public bool IncludeInAddData()
        {
            return true;
        }

        public bool IncludeInAddData(string tableName)
        {
            // The prefix test is case-sensitive. DcaasSourceFilter rejects null and empty names
            // before calling this.
            return tableName.StartsWith(@"page_");
        }
    }
}
