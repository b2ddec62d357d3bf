using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvovex.Connectors.Parse.CSV;
using Garvovex.Connectors.Parse.Data;

namespace Garvovex.Connectors.Parse
{
    /// <summary>
    /// Reads the data rows of a CSV stream in the order of a table's fields. With a header row,
    /// each column goes to the field index its name maps to (columns of other names are dropped,
    /// fields without a column stay null); without one, column n goes to field n. The data ends
    /// with an end marker, a blank line: a stream that ends without it was cut short, and
    /// EndMarkerSeen stays false.
    /// </summary>
    public class CsvStreamParser
    {
        private readonly bool firstRowIsHeader;
        private readonly char separator;
        private readonly char quote;

        public CsvStreamParser(bool firstRowIsHeader, string separator, string quote)
        {
            this.firstRowIsHeader = firstRowIsHeader;
            this.separator = separator[0];
            this.quote = quote[0];
        }

        public bool EndMarkerSeen { get; private set; }

        public IEnumerable<string[]> GetDataRows(TextReader reader, HierarchicalTableMetadata table, IDictionary<string, int> fieldNameToOrigDataIndex)
        {
            var csv = new CsvReader(reader, separator, quote);
            int[] targets = null;
            if (firstRowIsHeader)
            {
                targets = (csv.ReadRow() ?? new List<string>()).Select(name => fieldNameToOrigDataIndex.TryGetValue(name, out var index) ? index : -1).ToArray();
            }
            List<string> row;
            while ((row = csv.ReadRow()) != null)
            {
                if (row.Count == 0)
                {
                    EndMarkerSeen = true;
                    yield break;
                }
                var values = new string[table.Fields.Count];
                for (int column = 0; column < row.Count; column++)
                {
                    int target = targets == null ? column : column < targets.Length ? targets[column] : -1;
                    if (target >= 0 && target < values.Length) values[target] = row[column];
                }
                yield return values;
            }
        }
    }
}
