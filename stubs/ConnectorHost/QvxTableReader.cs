// Part of the connector host stand-in (the engine's side): reads a QVX table as the engine would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using GarvovexView.Qvx.QvxLibrary;

namespace ConnectorHost
{
    public class QvxTableReader
    {
        /// <summary>Reads the header XML up to its zero byte, then every record up to the end-of-table byte.</summary>
        public static QvxTableHeader Read(Stream stream, out List<object[]> rows)
        {
            var headerBytes = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) > 0) headerBytes.WriteByte((byte)b);
            headerBytes.Position = 0;
            var header = (QvxTableHeader)new XmlSerializer(typeof(QvxTableHeader)).Deserialize(headerBytes);
            rows = new List<object[]>();
            while (true)
            {
                if (header.UsesSeparatorByte)
                {
                    b = stream.ReadByte();
                    if (b < 0 || b == QvxTableWriter.EndOfTable) break;
                    if (b != QvxTableWriter.RecordSeparator) throw new InvalidDataException("Record separator expected, got " + b);
                }
                else if (stream.Position >= stream.Length) break;
                var row = new object[header.Fields.Length];
                for (int i = 0; i < row.Length; i++) row[i] = ReadValue(stream, header.Fields[i]);
                rows.Add(row);
            }
            return header;
        }

        private static object ReadValue(Stream stream, QvxFieldHeader field)
        {
            if (field.Type == QvxFieldType.QVX_QV_DUAL)
            {
                switch (stream.ReadByte())
                {
                    case 0: return null;
                    case 1: return BitConverter.ToInt32(Bytes(stream, 4), 0);
                    case 2: return BitConverter.ToDouble(Bytes(stream, 8), 0);
                    case 4: return ZeroTerminated(stream);
                    case 5: BitConverter.ToInt32(Bytes(stream, 4), 0); return ZeroTerminated(stream);
                    case 6: BitConverter.ToDouble(Bytes(stream, 8), 0); return ZeroTerminated(stream);
                    default: throw new InvalidDataException("Unknown dual flag");
                }
            }
            bool flagged = field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA || field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_WITH_UNDEFINED_DATA;
            bool isNull = flagged && stream.ReadByte() == 1;
            if (isNull && field.NullRepresentation == QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA) return null;
            object value;
            switch (field.Type)
            {
                case QvxFieldType.QVX_SIGNED_INTEGER:
                case QvxFieldType.QVX_UNSIGNED_INTEGER:
                    var bytes = new byte[8];
                    var part = Ordered(Bytes(stream, field.ByteWidth), field);
                    Array.Copy(part, bytes, part.Length);
                    if (field.Type == QvxFieldType.QVX_SIGNED_INTEGER && (part[part.Length - 1] & 0x80) != 0) for (int i = part.Length; i < 8; i++) bytes[i] = 0xFF;
                    value = BitConverter.ToInt64(bytes, 0);
                    break;
                case QvxFieldType.QVX_IEEE_REAL:
                    var real = Ordered(Bytes(stream, field.ByteWidth), field);
                    value = field.ByteWidth == 4 ? BitConverter.ToSingle(real, 0) : BitConverter.ToDouble(real, 0);
                    break;
                default:
                    byte[] data;
                    if (field.Extent == QvxFieldExtent.QVX_COUNTED)
                    {
                        var length = new byte[8];
                        Array.Copy(Ordered(Bytes(stream, field.ByteWidth), field), length, field.ByteWidth);
                        data = Bytes(stream, (int)BitConverter.ToInt64(length, 0));
                    }
                    else if (field.Extent == QvxFieldExtent.QVX_NULL_TERMINATED)
                    {
                        return isNull ? null : ZeroTerminated(stream);
                    }
                    else
                    {
                        data = Bytes(stream, field.ByteWidth);
                    }
                    value = field.Type == QvxFieldType.QVX_BLOB ? (object)data : Encoding.UTF8.GetString(data).TrimEnd('\0');
                    break;
            }
            return isNull ? null : value;
        }

        private static byte[] Ordered(byte[] bytes, QvxFieldHeader field)
        {
            if (field.BigEndian == BitConverter.IsLittleEndian) Array.Reverse(bytes);
            return bytes;
        }

        private static string ZeroTerminated(Stream stream)
        {
            var text = new MemoryStream();
            int b;
            while ((b = stream.ReadByte()) > 0) text.WriteByte((byte)b);
            return Encoding.UTF8.GetString(text.ToArray());
        }

        private static byte[] Bytes(Stream stream, int count)
        {
            var buffer = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0) throw new EndOfStreamException();
                read += n;
            }
            return buffer;
        }
    }
}
