/*
 * Holds parsed CSV content as a list of rows, each a list of field strings.
 */
using System.Collections.Generic;

namespace Garvovex.Connectors.SFDC.Core
{
    public class CSVFile
    {
        public List<CSVRow> rows { get; set; }
    }

    public class CSVRow
    {
        public List<string> fields { get; set; }
    }
}
