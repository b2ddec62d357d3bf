using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Garvovex.Connectors.Parse.CSV
{
    /// <summary>
    /// Reads records of separated text. A field in quotes may hold separators, line breaks and a
    /// doubled quote standing for one; a record ends at a line break (\n, \r\n or \r) outside quotes.
    /// </summary>
    public class CsvReader
    {
        private readonly TextReader reader;
        private readonly char separator;
        private readonly char quote;

        public CsvReader(TextReader reader, char separator, char quote)
        {
            this.reader = reader;
            this.separator = separator;
            this.quote = quote;
        }

        /// <summary>The next record's fields: an empty list for a blank line, null at the end of the text.</summary>
        public List<string> ReadRow()
        {
            if (reader.Peek() < 0) return null;
            var fields = new List<string>();
            var field = new StringBuilder();
            bool quoted = false;
            bool blank = true;
            while (true)
            {
                int c = reader.Read();
                if (quoted)
                {
                    if (c < 0) throw new ParserException("A quoted field is not closed.");
                    if (c != quote) field.Append((char)c);
                    else if (reader.Peek() == quote) field.Append((char)reader.Read());
                    else quoted = false;
                }
                else if (c < 0 || c == '\n' || c == '\r')
                {
                    if (c == '\r' && reader.Peek() == '\n') reader.Read();
                    if (!blank) fields.Add(field.ToString());
                    return fields;
                }
                else
                {
                    blank = false;
                    if (c == quote) quoted = true;
                    else if (c != separator) field.Append((char)c);
                    else
                    {
                        fields.Add(field.ToString());
                        field.Clear();
                    }
                }
            }
        }

        /// <summary>Up to count records as arrays, blank lines skipped.</summary>
        public IEnumerable<string[]> ReadRows(int count)
        {
            List<string> row;
            while (count > 0 && (row = ReadRow()) != null)
            {
                if (row.Count == 0) continue;
                count--;
                yield return row.ToArray();
            }
        }
    }
}
