/*
 * Extends the default query builder so generated statements end with a WITH PROPERTIES (...)
 * clause of quoted name='value' pairs. It turns off the include-load statement and turns on
 * table-name aliases for every connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Garvovex.Connectors.SDK.Common.DataContracts;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;

namespace Garvovex.Connectors.WebPackage.Services
{
    public class WebPackageQueryBuilderService : DefaultQueryBuilderService
    {
        protected override void AddTableProperties(StringBuilder sb, IEnumerable<Property> propertiesList)
        {
            sb.AppendLine();
            sb.AppendLine("WITH PROPERTIES (");
            var propertiesListCount = propertiesList.Count();
            var j = 0;
            var leftString = "'";
            // Each single quote in a value is doubled. For example, the value it's becomes
            // 'it''s'.
            var rightString = "''"; // SQL doubling rule
            foreach (var tableProperty in propertiesList)
            {
                j++;
                var tableSize = tableProperty.Name;
                // A null value produces an empty quoted string, for example name=''.
                var tableSelected = tableProperty.Value?.Replace(leftString, rightString);
                // The counter j adds a trailing comma to each pair except the last, one pair per
                // line.
                sb.AppendLine(j != propertiesListCount
                    ? tableSize + "=" + leftString + tableSelected + leftString + ","
                    : tableSize + "=" + leftString + tableSelected + leftString);
            }
            sb.Append(")");
        }

        public override bool ShowIncludeLoadStatement(IConnectionProperties connectionProperties)
        {
            return false;
        }

        public override bool UseTableNameAlias(IConnectionProperties connectionProperties)
        {
            return true;
        }
    }
}
