using System;
using System.Xml.Serialization;

namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// The XML head of a QVX table; the serialized element names are those of the QVX format.
    /// </summary>
    [XmlRoot("QvxTableHeader")]
    public class QvxTableHeader
    {
        public QvxTableHeader()
        {
            MajorVersion = 1;
            MinorVersion = 0;
            // Stamped in UTC when built. Deserializing a header replaces it with the value in the
            // XML.
            CreateUtcTime = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
            UsesSeparatorByte = true;
            // With no fields, each row is only its separator byte.
            Fields = new QvxFieldHeader[0];
        }

        public int MajorVersion { get; set; }
        public int MinorVersion { get; set; }
        public string CreateUtcTime { get; set; }
        public string TableName { get; set; }
        /// <summary>When set, a record separator (0x1E) starts each row and 0x1C ends the table.</summary>
        public bool UsesSeparatorByte { get; set; }
        public int BlockSize { get; set; }

        [XmlArray("Fields")]
        [XmlArrayItem("QvxFieldHeader")]
        public QvxFieldHeader[] Fields { get; set; }
    }

    public class QvxFieldHeader
    {
        public QvxFieldHeader()
        {
            // 65001 is the UTF-8 code page; GetEncoding in the writer treats 0 the same way.
            CodePage = 65001;
        }

        /// <summary>
        /// A header with the usual layout for the type: 8-byte numbers, 4-byte counted UTF-8 text,
        /// the special layout for duals, nulls as a flag byte.
        /// </summary>
        public QvxFieldHeader(string fieldName, QvxFieldType type, QvxNullRepresentation nullRepresentation = QvxNullRepresentation.QVX_NULL_FLAG_SUPPRESS_DATA)
            : this()
        {
            FieldName = fieldName;
            Type = type;
            NullRepresentation = nullRepresentation;
            switch (type)
            {
                case QvxFieldType.QVX_TEXT:
                case QvxFieldType.QVX_BLOB:
                    Extent = QvxFieldExtent.QVX_COUNTED;
                    // The 4 bytes hold the length that comes before the data.
                    ByteWidth = 4;
                    break;
                case QvxFieldType.QVX_QV_DUAL:
                    Extent = QvxFieldExtent.QVX_QV_SPECIAL;
                    // ByteWidth stays 0 because the dual layout sets its own sizes.
                    break;
                default:
                    Extent = QvxFieldExtent.QVX_FIX;
                    // 8-byte integers and doubles. The writer sends a float only when ByteWidth is
                    // 4.
                    ByteWidth = 8;
                    break;
            }
        }

        public string FieldName { get; set; }
        public QvxFieldType Type { get; set; }
        public QvxFieldExtent Extent { get; set; }
        public QvxNullRepresentation NullRepresentation { get; set; }
        public bool BigEndian { get; set; }
        public int CodePage { get; set; }
        public int ByteWidth { get; set; }
        public int FixPointDecimals { get; set; }
        public FieldAttributes FieldFormat { get; set; }
    }

    /// <summary>The number format of a field.</summary>
    public class FieldAttributes
    {
        public FieldAttrType Type { get; set; }
        public int nDec { get; set; }
        public bool UseThou { get; set; }
        public string Fmt { get; set; }
        public string Dec { get; set; }
        public string Thou { get; set; }
    }

    /// <summary>
    /// The QVX type a source type is mapped to.
    /// </summary>
    public class QvxTargetTypeMetadata
    {
        public QvxTargetTypeMetadata()
        {
        }

        public QvxTargetTypeMetadata(QvxFieldType fieldType, FieldAttrType fieldAttrType, QvxNullRepresentation nullRepresentation, int targetFieldLength)
        {
            FieldType = fieldType;
            FieldAttrType = fieldAttrType;
            NullRepresentation = nullRepresentation;
            TargetFieldLength = targetFieldLength;
        }

        public QvxFieldType FieldType { get; set; }
        public FieldAttrType FieldAttrType { get; set; }
        public QvxNullRepresentation NullRepresentation { get; set; }
        public int TargetFieldLength { get; set; }
        public string FieldFormat { get; set; }

        /// <summary>
        /// Read-only aliases, kept out of the XML so each value is serialized once.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public QvxFieldType Type { get { return FieldType; } }

        [System.Xml.Serialization.XmlIgnore]
        public FieldAttrType AttrType { get { return FieldAttrType; } }

        public QvxFieldHeader CreateFieldHeader(string fieldName)
        {
            var header = new QvxFieldHeader(fieldName, FieldType, NullRepresentation);
            // Only fixed-width fields take the length: text keeps its 4-byte count, and duals have
            // none. A length of 0 or less keeps the default.
            if (TargetFieldLength > 0 && header.Extent == QvxFieldExtent.QVX_FIX) header.ByteWidth = TargetFieldLength;
            // FieldFormat is always set; the other FieldAttributes members keep their defaults.
            header.FieldFormat = new FieldAttributes { Type = FieldAttrType, Fmt = FieldFormat };
            return header;
        }
    }
}
