using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// Writes a QVX table: the header XML and a zero byte, then one record per row laid out as the
    /// field headers say, then the end-of-table byte.
    /// </summary>
    public class QvxTableWriter : IDisposable
    {
        public const byte RecordSeparator = 0x1E;
        public const byte EndOfTable = 0x1C;

        private readonly Stream stream;
        private readonly bool ownsStream;
        private bool headerWritten;
        private bool closed;

        /// <summary>
        /// By default the caller's stream stays open after Close.
        /// </summary>
        public QvxTableWriter(Stream stream, QvxTableHeader header, bool ownsStream = false)
        {
            this.stream = stream;
            this.ownsStream = ownsStream;
            Header = header;
        }

        public QvxTableHeader Header { get; private set; }

        public long RowCount { get; private set; }

        public void WriteHeader()
        {
            // WriteRow and Close both call this, so an empty table still gets its header, once.
            if (headerWritten) return;
            var memory = new MemoryStream();
            // No BOM, so the table's bytes start with the XML itself.
            using (var writer = XmlWriter.Create(memory, new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true }))
            {
                var namespaces = new XmlSerializerNamespaces();
                // The empty mapping keeps xmlns:xsi and xmlns:xsd off the root element.
                namespaces.Add(string.Empty, string.Empty);
                new XmlSerializer(typeof(QvxTableHeader)).Serialize(writer, Header, namespaces);
            }
            // The zero byte ends the header; the rows start right after it.
            memory.WriteByte(0);
            memory.WriteTo(stream);
            headerWritten = true;
        }

        public void WriteRow(object[] values)
        {
            WriteHeader();
            // The row is built in memory, so a value that fails to convert throws before any byte
            // of that row reaches stream.
            var record = new MemoryStream();
            if (Header.UsesSeparatorByte) record.WriteByte(RecordSeparator);
            for (int i = 0; i < Header.Fields.Length; i++)
            {
                // Missing trailing values and DBNull are written as nulls; values beyond the field
                // count are ignored.
                object value = values != null && i < values.Length ? values[i] : null;
                WriteValue(record, Header.Fields[i], value is DBNull ? null : value);
            }
            record.WriteTo(stream);
            RowCount++;
        }

        public void WriteRows(IEnumerable<object[]> rows)
        {
            foreach (var row in rows) WriteRow(row);
        }

        public void Close()
        {
            if (closed) return;
            // Set before writing, so a second Close or Dispose never adds a second end byte, even
            // after a failure.
            closed = true;
            WriteHeader();
            if (Header.UsesSeparatorByte) stream.WriteByte(EndOfTable);
            stream.Flush();
            if (ownsStream) stream.Dispose();
        }

        public void Dispose()
        {
            Close();
        }

        private static void WriteValue(Stream output, QvxFieldHeader field, object value)
        {
            if (field.Type == QvxFieldType.QVX_QV_DUAL)
            {
                // The dual layout carries its own null marker, so no null flag goes before it.
                WriteDual(output, field, value);
                return;
            }

            // A flag byte of 1 means null, 0 means a value follows.
            bool flagged = field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA
                || field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_WITH_UNDEFINED_DATA;
            if (flagged) output.WriteByte(value == null ? (byte)1 : (byte)0);
            // With QVX_NULL_FLAG_WITH_UNDEFINED_DATA a null still fills its data as zero or empty.
            // With no flag, a null is written as 0 or empty.
            if (value == null && field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA) return;

            switch (field.Type)
            {
                case QvxFieldType.QVX_SIGNED_INTEGER:
                    // Convert.ToInt64 rounds a double to even (2.5 gives 2). ToWholeDays truncates
                    // dates and times first, so noon of day 45000 gives 45000.
                    WriteInteger(output, field, value == null ? 0 : Convert.ToInt64(ToWholeDays(value), CultureInfo.InvariantCulture));
                    break;
                case QvxFieldType.QVX_UNSIGNED_INTEGER:
                    // unchecked keeps the bit pattern of values above long.MaxValue.
                    WriteInteger(output, field, value == null ? 0 : unchecked((long)Convert.ToUInt64(ToWholeDays(value), CultureInfo.InvariantCulture)));
                    break;
                case QvxFieldType.QVX_IEEE_REAL:
                    double real = value == null ? 0 : Convert.ToDouble(ToNumber(value), CultureInfo.InvariantCulture);
                    // ByteWidth 4 writes a float; any other width writes 8 bytes.
                    WriteOrdered(output, field, field.ByteWidth == 4 ? BitConverter.GetBytes((float)real) : BitConverter.GetBytes(real));
                    break;
                case QvxFieldType.QVX_TEXT:
                    WriteBytes(output, field, value == null ? new byte[0] : GetEncoding(field).GetBytes(ToText(value)));
                    break;
                case QvxFieldType.QVX_BLOB:
                    // A byte[] is written as is; anything else as its text.
                    WriteBytes(output, field, value == null ? new byte[0] : value as byte[] ?? GetEncoding(field).GetBytes(ToText(value)));
                    break;
                default:
                    // Packed BCD ends up here and throws, and the row is not written.
                    throw new NotSupportedException("QVX field type " + field.Type + " is not written by this library.");
            }
        }

        /// <summary>
        /// Dual layout: a type byte (0 null, 1 int32, 2 double, 4 text, 5 int32 and text, 6 double
        /// and text) and then the number and/or the zero-terminated text.
        /// </summary>
        private static void WriteDual(Stream output, QvxFieldHeader field, object value)
        {
            if (value == null)
            {
                output.WriteByte(0);
                return;
            }
            if (value is DateTime || value is TimeSpan)
            {
                // A date or time goes as its number and its text, in the field's format where it has one
                // (the engine's format codes: YYYY, DD and 24-hour hh).
                var date = value is TimeSpan ? DateTime.FromOADate(0).Add((TimeSpan)value) : (DateTime)value;
                var format = field.FieldFormat?.Fmt;
                output.WriteByte(6);
                output.Write(BitConverter.GetBytes(date.ToOADate()), 0, 8);
                // "YYYY-MM-DD hh:mm" becomes "yyyy-MM-dd HH:mm"; only Y, D and h change.
                WriteZeroTerminated(output, string.IsNullOrEmpty(format) ? ToText(value) : date.ToString(format.Replace('Y', 'y').Replace('D', 'd').Replace('h', 'H'), CultureInfo.InvariantCulture));
                return;
            }
            if (value is bool)
            {
                // true becomes the integer -1, false becomes 0.
                value = (bool)value ? -1 : 0;
            }
            if (value is int || value is short || value is byte || value is sbyte || value is ushort)
            {
                output.WriteByte(1);
                output.Write(BitConverter.GetBytes(Convert.ToInt32(value, CultureInfo.InvariantCulture)), 0, 4);
                return;
            }
            // These go as a double, so integers beyond 2^53 lose precision.
            if (value is long || value is uint || value is ulong || value is double || value is float || value is decimal)
            {
                output.WriteByte(2);
                output.Write(BitConverter.GetBytes(Convert.ToDouble(value, CultureInfo.InvariantCulture)), 0, 8);
                return;
            }
            // Everything else, strings and byte arrays included, is written as text (byte arrays
            // as hex).
            output.WriteByte(4);
            WriteZeroTerminated(output, ToText(value));
        }

        private static void WriteZeroTerminated(Stream output, string value)
        {
            var text = Encoding.UTF8.GetBytes(value);
            output.Write(text, 0, text.Length);
            output.WriteByte(0);
        }

        private static void WriteInteger(Stream output, QvxFieldHeader field, long number)
        {
            var bytes = BitConverter.GetBytes(number);
            // Widths outside 1..7 write all 8 bytes. On a little-endian host a narrower width
            // keeps the low bytes, so 300 in width 1 writes 44.
            var width = field.ByteWidth > 0 && field.ByteWidth < 8 ? field.ByteWidth : 8;
            var part = new byte[width];
            Array.Copy(bytes, part, width);
            WriteOrdered(output, field, part);
        }

        private static void WriteBytes(Stream output, QvxFieldHeader field, byte[] bytes)
        {
            switch (field.Extent)
            {
                case QvxFieldExtent.QVX_COUNTED:
                    // The count comes from 8 bytes, so a ByteWidth above 8 throws.
                    var width = field.ByteWidth > 0 ? field.ByteWidth : 4;
                    var length = BitConverter.GetBytes((long)bytes.Length);
                    var part = new byte[width];
                    Array.Copy(length, part, width);
                    WriteOrdered(output, field, part);
                    output.Write(bytes, 0, bytes.Length);
                    break;
                case QvxFieldExtent.QVX_NULL_TERMINATED:
                    output.Write(bytes, 0, bytes.Length);
                    output.WriteByte(0);
                    break;
                default:
                    // Fixed and zero-padded text fill exactly ByteWidth bytes.
                    var fixedBytes = new byte[field.ByteWidth];
                    // Longer values are cut at ByteWidth; shorter ones are padded with zeros.
                    Array.Copy(bytes, fixedBytes, Math.Min(bytes.Length, fixedBytes.Length));
                    output.Write(fixedBytes, 0, fixedBytes.Length);
                    break;
            }
        }

        private static void WriteOrdered(Stream output, QvxFieldHeader field, byte[] bytes)
        {
            // Reversed only when the requested byte order differs from the machine's.
            if (field.BigEndian == BitConverter.IsLittleEndian) Array.Reverse(bytes);
            output.Write(bytes, 0, bytes.Length);
        }

        /// <summary>A date or time in an integer field is its day: the whole days of its number, not the number rounded.</summary>
        private static object ToWholeDays(object value)
        {
            var number = ToNumber(value);
            // Truncation goes toward zero, also for dates before OADate 0.
            return value is DateTime || value is TimeSpan ? Math.Truncate((double)number) : number;
        }

        private static object ToNumber(object value)
        {
            if (value is DateTime) return ((DateTime)value).ToOADate();
            if (value is TimeSpan) return ((TimeSpan)value).TotalDays;
            // Invariant culture: "1.5" parses, "1,5" throws FormatException.
            if (value is string) return double.Parse((string)value, CultureInfo.InvariantCulture);
            return value;
        }

        private static string ToText(object value)
        {
            // Milliseconds are kept, e.g. "2020-01-02 03:04:05.006".
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            if (value is byte[]) return GetBytesString((byte[])value);
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>A binary value as text: its first 2048 bytes as hex pairs, for example "0A-FF-…".</summary>
        public static string GetBytesString(byte[] bytes)
        {
            // At most 2048 bytes, which gives text of up to 6143 characters.
            var truncatedSize = bytes.Length < 2048 ? bytes.Length : 2048;
            return BitConverter.ToString(bytes, 0, truncatedSize);
        }

        private static Encoding GetEncoding(QvxFieldHeader field)
        {
            return field.CodePage == 0 || field.CodePage == 65001 ? new UTF8Encoding(false) : Encoding.GetEncoding(field.CodePage);
        }
    }
}
