/*
 * Plain containers for CSV data: a file holds rows of field strings.
 */
using System.Collections.Generic;

namespace Garvovex.Connectors.SFDC.Core
{
    public class CsvFile
    {
        public List<CsvRow> Rows { get; set; }
    }

    public class CsvRow
    {
        public List<string> Fields { get; set; }
    }
}
