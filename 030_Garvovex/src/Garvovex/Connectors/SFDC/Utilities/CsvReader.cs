namespace Garvovex.Connectors.SFDC.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    /// <summary>
    /// CsvReader follows RFC-4180 standard and solve issues with special cases (commas and new lines in the quoted columns)
    /// Main characteristics:
    /// - Always enumerates all columns from the CSV source (even by Count)
    /// - Will validate number or columns is strictly the same over all rows from CSV
    /// - Can definitely work on big CSVs, because it uses stream reading and do not read all CSV to process
    /// </summary>
    public class CsvReader : IDisposable
    {
        private readonly TextReader _stream;

        private readonly char _columnDelimiter;

        private readonly char _quoteSymbol;

        private string _currentLine;
        private int _currentPos;
        /// <summary>
        /// _lineNumber counts physical lines and can run ahead of _rowNumber when quoted fields
        /// span lines.
        /// </summary>
        private int _lineNumber;

        /// <summary>
        /// Zero until the first row fixes the column count.
        /// </summary>
        private int _columnsNumber;
        private int _rowNumber;
        private List<string> _currentRowBuffer;

        public CsvReader(TextReader stream, char columnDelimiter = ',', char quoteSymbol = '"')
        {
            this._stream = stream;
            this._columnDelimiter = columnDelimiter;
            this._quoteSymbol = quoteSymbol;
            this._currentRowBuffer = new List<string>(this._columnsNumber);
        }

        private void ReadNextLine()
        {
            // ReadLine drops the line terminator and returns null at end of input;
            // ReadQuotedColumn puts a terminator back for quoted line breaks.
            this._currentLine = this._stream.ReadLine();
            this._currentPos = 0;
            this._lineNumber++;
        }

        /// <summary>
        /// Entered on the opening quote. A doubled quote yields one quote, e.g. "a""b" gives a"b.
        /// Returns after the closing quote, leaving _currentPos on the next character.
        /// </summary>
        private string ReadQuotedColumn()
        {
            this._currentPos++;
            var sb = new StringBuilder();
            while (true)
            {
                if (this._currentPos == this._currentLine.Length)
                {
                    // A line end inside quotes belongs to the value. The next line is read and
                    // Environment.NewLine is inserted, so the original line-break form is not
                    // kept. End of input before the closing quote throws.
                    this.ReadNextLine();
                    if (this._currentLine == null)
                    {
                        throw new ParserException("Unexpected end of file.");
                    }

                    sb.Append(Environment.NewLine);

                    continue;
                }

                if (this._currentLine[this._currentPos] == this._quoteSymbol)
                {
                    var nextPos = this._currentPos + 1;
                    // A quote at the end of the line or before a non-quote closes the field.
                    if (nextPos >= this._currentLine.Length || this._currentLine[nextPos] != this._quoteSymbol)
                    {
                        break;
                    }

                    this._currentPos++;
                }

                sb.Append(this._currentLine[this._currentPos]);
                this._currentPos++;
            }

            this._currentPos++;

            return sb.ToString();
        }

        /// <summary>
        /// Reads up to the next delimiter or line end and leaves _currentPos on the delimiter.
        /// Quotes inside are kept literally, and "a,,b" yields an empty middle value.
        /// </summary>
        private string ReadUnquotedColumn()
        {
            var startPos = this._currentPos;
            this._currentPos = this._currentLine.IndexOf(this._columnDelimiter, this._currentPos);
            if (this._currentPos == -1)
            {
                this._currentPos = this._currentLine.Length;
            }

            if (this._currentPos > startPos)
            {
                return this._currentLine.Substring(startPos, this._currentPos - startPos);
            }

            return string.Empty;
        }

        /// <summary>
        /// Read one row from the CSV file with expected number of columns
        /// </summary>
        /// <returns>Null if no more rows</returns>
        public string[] ReadRow()
        {
            // Read to buffer
            this.ReadNextLine();

            // A blank line counts as end of input, so ReadRow returns null there and ReadRows
            // stops.
            if (string.IsNullOrEmpty(this._currentLine))
            {
                return null;
            }

            this._currentRowBuffer.Clear();

            while (true)
            {
                string rowValue;

                if (this._currentPos < this._currentLine.Length && this._currentLine[this._currentPos] == this._quoteSymbol)
                {
                    rowValue = this.ReadQuotedColumn();
                }
                else
                {
                    rowValue = this.ReadUnquotedColumn();
                }

                this._currentRowBuffer.Add(rowValue);

                if (this._currentLine == null || this._currentPos == this._currentLine.Length)
                {
                    break;
                }

                // Text after a closing quote, as in "a"b, is rejected.
                if (this._currentLine[this._currentPos] != this._columnDelimiter)
                {
                    throw new ParserException($"Unexpected symbol '{this._currentLine[this._currentPos]}'(#{(int)this._currentLine[this._currentPos]}) at (line {this._lineNumber}, col {this._currentPos}). Delimiter '{this._columnDelimiter}' or EOL is expectd.");
                }

                // Skips the delimiter; a trailing one, as in "a,", adds a final empty value.
                this._currentPos++;
            }

            this._rowNumber++;
            // The first row sets the column count; any later row with another count throws
            // InvalidDataException.
            if (this._columnsNumber == 0)
            {
                this._columnsNumber = this._currentRowBuffer.Count;
            }
            else if (this._columnsNumber != this._currentRowBuffer.Count)
            {
                var rowString = string.Join(this._columnDelimiter.ToString(System.Globalization.CultureInfo.InvariantCulture), this._currentRowBuffer);

                throw new InvalidDataException($"CSV is not valid: columns number of row {this._rowNumber} is different from previous rows ({this._columnsNumber} and {this._currentRowBuffer.Count}).{Environment.NewLine}  row: {rowString}");
            }

            // Copied, so returned arrays are not changed by the next read.
            return this._currentRowBuffer.ToArray();
        }

        /// <summary>
        /// Read SCV file with optional count limit
        /// </summary>
        /// <param name="count">Count limit. 0 for unlimited or if count lesser that number of lines in file</param>
        /// <returns>parsed CSV row or null if EOF</returns>
        public IEnumerable<string[]> ReadRows(int count = 0)
        {
            // A count of 0 means no limit; a negative count yields nothing.
            for (var i = 0; count == 0 || i < count; i++)
            {
                var row = this.ReadRow();

                if (row == null)
                {
                    yield break;
                }

                yield return row;
            }
        }

        public void Dispose()
        {
            // Closes the underlying reader, so the CsvReader owns the stream passed in.
            this._stream.Close();
        }
    }
}
