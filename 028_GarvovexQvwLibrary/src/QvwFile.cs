/*
 * Reads a QlikView-style document from disk in two passes: an EfsReader walks the archive header
 * and its table of contents, then a BinaryReader decodes the document body. Header fields choose
 * the compression mode and seed a rolling byte key that every scrambled string read advances, so
 * all reads must happen in exact file order. The body is a deflated property block, two LoadQv
 * passes (fields, tables, synthetic steps, variables) and bookmarks. Failures are caught and
 * stored in Errors instead of being thrown. QvwTable decodes each table's column layout and row
 * bit-packed data against its owner's fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.IO.Compression;
using Garvovex.Qdl;
using System.Reflection;

namespace Garvovex.QvwLibrary
{
    /// <summary>
    /// Parses the whole file in the constructor and then exposes the results; decoding problems end
    /// up in Errors, so callers should check it rather than expect exceptions.
    /// </summary>
    public class QvwFile
    {
        /// <summary>
        /// Set only when the first LoadQv pass finds field keys, just before that pass aborts.
        /// </summary>
        public bool HasSectionAccess { get; private set; }

        string m_FileName;
        QdlDocument m_Qdl;
        EfsRoot m_Root;
        List<EfsTocEntry> m_Toc;
        /// <summary>
        /// Sum of the 256-byte header and each TOC entry's FileSize, which is what Portion compares
        /// against the real file length.
        /// </summary>
        long m_EfsSize;
        long m_FileSize;
        List<QvwField> m_Fields = new List<QvwField>();
        QvwTable[] m_Tables;
        /// <summary>
        /// Stays null unless the second LoadQv pass reaches the variable section.
        /// </summary>
        List<QvwVariable> variables; // actual variables
        /// <summary>
        /// Keyed by error message, with the stack trace as the value, or null for format errors
        /// that have no exception.
        /// </summary>
        Dictionary<string, string> m_Errors = new Dictionary<string, string>();

        /// <summary>
        /// Raw decompressed property block, kept until Expand deserializes it on first use of
        /// AllProperties.
        /// </summary>
        byte[] m_AllPropertiesData;
        QdlData m_AllProperties;

        public QvwFile(string filename, bool inclTable)
        {
            m_FileName = filename;
            IgnoreTableContent = !inclTable;

            // Schema read from an embedded resource; Expand looks up the "AllProperties" type in
            // it to decode m_AllPropertiesData.
            m_Qdl = new QdlDocument(Assembly.GetExecutingAssembly().GetManifestResourceStream("GarvovexView.QvwLibrary.qix.qdl"));

            // examine the archive
            using (EfsReader reader = new EfsReader(filename))
            {
                m_FileSize = reader.Length;
                m_Root = new EfsRoot(this, reader);

                // read toc
                m_Toc = new List<EfsTocEntry>();
                // Counts the fixed 256-byte archive header; TOC entries are also laid out every
                // 256 bytes from TocOffset.
                m_EfsSize = 256; // header
                for (int i = 0; i < m_Root.TocCount; i++)
                {
                    // make sure we're at the right position in the stream --compressed data may have moved us elsewhere
                    reader.Seek(m_Root.TocOffset + 256 * i);

                    EfsTocEntry entry = new EfsTocEntry(this, reader);
                    m_Toc.Add(entry);
                    m_EfsSize += entry.FileSize; // contents size + padding
                }
            }

            // load the qvw
            try
            {
                // Reopens the file from offset 0, because the document header is read
                // independently of the archive walk above.
                using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
                {
                    BinaryReader reader = new BinaryReader(fileStream);

                    // header
                    short majorFileVersion = reader.ReadInt16(); // 6000
                    short minorFileVersion = reader.ReadInt16(); // 1
                    if (majorFileVersion != 6000 || minorFileVersion != 1)
                    {
                        // Returning here leaves the body unread, so Fields, Tables and Variables
                        // keep their defaults.
                        m_Errors.Add($"Bad file-format ({majorFileVersion} != 6000 or {minorFileVersion} != 1)", null);
                        return;
                    }

                    FileType = reader.ReadInt16(); // 0 server, 1 client
                    reader.ReadInt16(); // product version
                    UseCompression = reader.ReadInt32(); // 0 no, 1 z-blocked, 2 compression
                    // ScrambleA is the starting key and ScrambleB its per-byte step; Unscramble
                    // mutates ScrambleA, so these must be set before any scrambled string is read.
                    ScrambleA = reader.ReadByte();
                    ScrambleB = reader.ReadByte();
                    reader.ReadBoolean(); // custom user
                    reader.ReadInt32(); // variable key index

                    // This must run before LoadQv because the second pass indexes AllProperties,
                    // which lazily deserializes this block.
                    m_AllPropertiesData = Uncompress(reader);

                    // The first pass must contain no field keys; the second pass is the one whose
                    // fields and tables are kept, since each pass replaces m_Fields and m_Tables.
                    LoadQv(reader, false);
                    LoadQv(reader, true);
                    LoadBookmarks(reader);
                }
            }
            catch (Exception exc)
            {
                // Also catches the section-access NotSupportedException, so such files load with
                // an error entry and HasSectionAccess set.
                m_Errors.Add(exc.Message, exc.StackTrace);
            }
        }

        private static long Remaining(BinaryReader reader)
        {
            return reader.BaseStream.Length - reader.BaseStream.Position;
        }

        /// <summary>
        /// The Int32 size counts two prefix bytes plus the deflate data; the prefix is skipped so
        /// DeflateStream starts at the compressed bytes, and a size below 2 or beyond the stream
        /// end is rejected.
        /// </summary>
        internal static byte[] Uncompress(BinaryReader reader)
        {
            int size = reader.ReadInt32();
            if (size < 2 || size > Remaining(reader))
            {
                throw new InvalidDataException();
            }
            reader.ReadBytes(2);
            var data = reader.ReadBytes(size - 2);

            var result = new MemoryStream();
            var stream = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress);
            stream.CopyTo(result);

            return result.ToArray();
        }

        /// <summary>
        /// Each read below consumes bytes or advances the scramble key, so even values that are
        /// discarded must be read to stay aligned.
        /// </summary>
        void LoadQv(BinaryReader reader, bool last)
        {
            m_Fields = new List<QvwField>();

            if (reader.ReadInt32() != 0)
            {
                throw new NotSupportedException();
            }

            // field key names
            int numKeys = reader.ReadInt32(); // number of "keys"
            if (numKeys < 0)
            {
                throw new NotSupportedException();
            }

            // On the first pass any key means the file has a section-access part, which this
            // reader stops at.
            if (!last && numKeys > 0)
            {
                HasSectionAccess = true;
                throw new NotSupportedException("Section access is not supported");
            }

            var names = new List<string>();
            for (int i = 0; i < numKeys; i++)
            {
                names.Add(ReadScramble(reader));
            }

            // field info for each field that this file has
            foreach (var name in names)
            {
                QvwField field = new QvwField(this, name);
                m_Fields.Add(field);
                field.Load(reader);
            }

            // Tables come after the fields because each column resolves its symbols through the
            // owner's field list.
            LoadTables(reader);

            // synth stuff
            LoadSynthSteps(reader);

            reader.ReadInt32();
            reader.ReadInt32();

            if (last)
            {
                // read variable data
                variables = new List<QvwVariable>();
                // Variable metadata comes from the deserialized property block, and its entry
                // count must equal the count in the stream, or the pairing below would be
                // misaligned.
                var varInfo = AllProperties["VariableProperties"];

                int numVars = reader.ReadInt32();

                if (varInfo.Count != numVars)
                {
                    throw new InvalidDataException();
                }

                for (int i = 0; i < numVars; i++)
                {
                    variables.Add(new QvwVariable(this, varInfo[i], reader));
                }

                // Each table has a trailer of a one-byte mask and an Int32 that must be zero.
                for (int i = 0; i < m_Tables.Length; i++)
                {
                    reader.ReadByte(); // nSymbolMask
                    if (reader.ReadInt32() != 0)
                    {
                        throw new InvalidDataException();
                    }
                }
            }

            // One trailing record per field: two bit vectors, a scrambled string, two doubles and
            // an Int32, all skipped.
            for (int i = 0; i < m_Fields.Count; i++)
            {
                BitVectorByteSerializeLoad(reader);

                ReadString(reader, true);

                reader.ReadDouble();
                reader.ReadDouble();

                BitVectorByteSerializeLoad(reader);

                reader.ReadInt32();
            }

            // Read and discarded so the stream position and the rolling scramble key both stay in
            // step.
            ReadScramble(reader);
            ReadScramble(reader);
            ReadScramble(reader);
        }

        /// <summary>
        /// Skips a serialized bit vector; with compression the payload is a count of Int32 words,
        /// otherwise a byte count followed by that many bytes.
        /// </summary>
        void BitVectorByteSerializeLoad(BinaryReader reader)
        {
            if (UseCompression != 0)
            {
                const int byteBuffer = 32;

                int nBits = reader.ReadInt32();
                int nLen = reader.ReadInt32();
                int sizeFlag = reader.ReadByte();

                // With sizeFlag of 2 or more the word count is nBits rounded up to 32-bit words,
                // so 70 bits gives (70 + 31) / 32 = 3 words; otherwise nLen is the word count.
                int nInt32 = (sizeFlag >= 2) ? (nBits + byteBuffer - 1) / byteBuffer : nLen;

                for (int i = 0; i < nInt32; i++)
                {
                    reader.ReadInt32();
                }
            }
            else
            {
                int count = reader.ReadInt32();
                reader.ReadBytes(count);
            }
        }

        /// <summary>
        /// Bookmarks are parsed only to walk past them; nothing read here is kept.
        /// </summary>
        void LoadBookmarks(BinaryReader reader)
        {
            int nBookmarks = reader.ReadInt32();

            for (int i = 0; i < nBookmarks; i++)
            {
                int nBookmarkBit;
                int nSelectionObject;
                int nLockedField;

                // bookmark bitmaps, not interesting
                {
                    nBookmarkBit = reader.ReadInt32();

                    for (int j = 0; j < nBookmarkBit; j++)
                    {
                        reader.ReadInt32() ;

                        ReadString(reader, true);

                        reader.ReadDouble();
                        reader.ReadDouble();

                        reader.ReadInt32();

                        BitVectorByteSerializeLoad(reader);
                        BitVectorByteSerializeLoad(reader);
                    }
                }

                // selection object
                {
                    nSelectionObject = reader.ReadInt32();

                    for (int j = 0; j < nSelectionObject; j++)
                    {
                        ReadString(reader, false);
                    }
                }

                {
                    nLockedField = reader.ReadInt32();

                    for (int j = 0; j < nLockedField; j++)
                    {
                        // Constructed only to consume a dual value from the stream; the result is
                        // dropped.
                        new QvwField.Dual(this, reader);
                    }
                }

                ReadString(reader, false);

                reader.ReadDouble();
                reader.ReadDouble();

                {
                    reader.ReadInt32();
                }

                ReadString(reader, false);

                ReadDynamicProperties(reader);
            }
        }

        /// <summary>
        /// Each dynamic property is a length-prefixed blob that is skipped whole.
        /// </summary>
        internal void ReadDynamicProperties(BinaryReader reader)
        {
            int nDynamic = reader.ReadInt32();

            for (int i = 0; i < nDynamic; i++)
            {
                int len = reader.ReadInt32();

                reader.ReadBytes(len);
            }
        }

        /// <summary>
        /// A negative length or one longer than the remaining stream is rejected before allocating;
        /// scrambled bytes are unscrambled before UTF-8 decoding.
        /// </summary>
        internal string ReadString(BinaryReader reader, bool scramble = false)
        {
            int len = ReadQvStringLength(reader);
            if (len < 0 || len > Remaining(reader))
            {
                throw new InvalidDataException();
            }
            var txt = new byte[len];
            // Read's return value is not checked; the length bound above ensures that many bytes
            // exist.
            reader.Read(txt, 0, len);
            if (scramble)
            {
                for (int i = 0; i < txt.Length; i++)
                {
                    txt[i] = Unscramble(txt[i]);
                }
            }
            var decoded = Encoding.UTF8.GetString(txt);

            return decoded;
        }

        internal string ReadScramble(BinaryReader reader)
        {
            return ReadString(reader, true);
        }

        /// <summary>
        /// Rolling key: the byte is reduced by the current key, then the key grows by ScrambleB,
        /// both wrapping modulo 256; with ScrambleA 5 and ScrambleB 3, byte 0x48 becomes 0x43 and
        /// the next key is 8.
        /// </summary>
        internal byte Unscramble(byte ch)
        {
            ch -= ScrambleA;
            ScrambleA += ScrambleB;

            return ch;
        }

        internal void Unscramble(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Unscramble(bytes[i]);
            }
        }

        /// <summary>
        /// Escalating length prefix: a byte below 0xFF is the length, 0xFF switches to a UInt16,
        /// and 0xFFFF switches to an Int32; for example FF 2C 01 yields 300.
        /// </summary>
        int ReadQvStringLength(BinaryReader reader)
        {
            byte len8 = reader.ReadByte();
            if (len8 < 0xFF)
            {
                return len8;
            }

            ushort len16 = reader.ReadUInt16();
            if (len16 < 0xFFFF)
            {
                return len16;
            }

            return reader.ReadInt32();
        }

        /// <summary>
        /// Replaces m_Tables, so only the last LoadQv pass's tables remain.
        /// </summary>
        void LoadTables(BinaryReader reader)
        {
            int nrTables = reader.ReadInt32();
            // A count larger than the bytes left cannot be real, so it is rejected before the
            // array is allocated.
            if (nrTables < 0 || nrTables > Remaining(reader))
            {
                throw new InvalidDataException();
            }
            m_Tables = new QvwTable[nrTables];

            for (int i = 0; i < nrTables; i++)
            {
                m_Tables[i] = new QvwTable(this, reader);
            }
        }

        /// <summary>
        /// Step and table names are read only to advance the stream and the scramble key.
        /// </summary>
        void LoadSynthSteps(BinaryReader reader)
        {
            int numSteps = reader.ReadInt32(); // synth step count

            for (int i = 0; i < numSteps; i++)
            {
                var synthName = ReadString(reader, true);
                int numSynthTables = reader.ReadInt32(); // synth step tables

                for (int j = 0; j < numSynthTables; j++)
                {
                    var synthTableName = ReadString(reader, true);
                }
            }
        }

        public string Name { get { return Path.GetFileNameWithoutExtension(m_FileName); } }
        public bool Large { get { return m_Root.Large; } }
        public long FileSize { get { return m_FileSize; } }
        public long EfsSize { get { return m_EfsSize; } }
        public IEnumerable<EfsTocEntry> Toc { get { return m_Toc; } }
        /// <summary>
        /// Percentage of the file covered by header plus TOC entries; EfsSize 512 against 2048
        /// bytes gives 25, and an empty file gives 0.
        /// </summary>
        public double Portion { get { return m_FileSize != 0 ? (m_EfsSize * 100.0) / m_FileSize : 0; } }
        public string FileName { get { return m_FileName; } }

        /// <summary>
        /// Returns each distinct TOC extension once, sorted.
        /// </summary>
        public List<string> GetExtensions()
        {
            List<string> extensions = new List<string>();

            foreach (var entry in m_Toc)
            {
                if (!extensions.Contains(entry.Extension))
                {
                    extensions.Add(entry.Extension);
                }
            }

            extensions.Sort();

            return extensions;
        }

        /// <summary>
        /// Lazy one-shot decode of the property block; the guard plus setting Nothing first means a
        /// failed decode is never retried.
        /// </summary>
        void Expand()
        {
            if (m_AllProperties != null)
            {
                return;
            }

            m_AllProperties = QdlData.Nothing;

            try
            {
                QdlType allProperties = m_Qdl.FindType("AllProperties");

                int offset = 0;
                try
                {
                    QdlRequestContext context = new QdlRequestContext(null, int.MaxValue);
                    m_AllProperties = allProperties.CheckedDeserialize(context, m_AllPropertiesData, ref offset, 0);
                    // A short read still keeps the decoded data but records how many bytes were
                    // consumed.
                    if (offset != m_AllPropertiesData.Length)
                    {
                        m_Errors.Add("Used " + offset + " of " + m_AllPropertiesData.Length, null);
                    }

                    // Touching BuildNumber makes a missing or malformed key show up as an error
                    // entry during the first access.
                    _ = m_AllProperties["BuildNumber"];
                }
                catch (Exception exc)
                {
                    m_Errors.Add(exc.Message, exc.StackTrace);
                }
            }
            catch (Exception exc)
            {
                m_Errors.Add(exc.Message, exc.StackTrace);
            }
        }

        public byte ScrambleA { get; private set; }
        public byte ScrambleB { get; private set; }
        public int UseCompression { get; private set; }
        public int FileType { get; private set; }

        public IList<QvwVariable> Variables { get { return variables; } }

        public Dictionary<string, string> Errors { get { return m_Errors; } }

        public QdlData AllProperties { get { Expand(); return m_AllProperties; } }

        QvwAppLayout m_Layout;
        /// <summary>
        /// Built on first call from AllProperties and cached afterwards.
        /// </summary>
        public QvwAppLayout GetLayout()
        {
            if (m_Layout == null)
            {
                m_Layout = new QvwAppLayout(AllProperties);
            }
            return m_Layout;
        }

        internal QvwField GetField(int ix)
        {
            return m_Fields[ix];
        }

        public IEnumerable<QvwTable> Tables { get { return m_Tables; } }
        internal bool IgnoreTableContent { get; set; }
        public IList<QvwField> Fields { get { return m_Fields; } }
    }

    /// <summary>
    /// A table read from the body: name, column layout and, unless IgnoreTableContent is set, its
    /// rows as field duals.
    /// </summary>
    public class QvwTable
    {
        public QvwFile Owner { get; private set; }
        public string Name { get; private set; }
        public string LongName { get; private set; }
        public QvwColumnInfo[] Columns { get { return columnInfo; } }
        QvwColumnInfo[] columnInfo;
        List<List<QvwField.Dual>> rows = new List<List<QvwField.Dual>>();
        public IEnumerable<List<QvwField.Dual>> Rows { get { return rows; } }

        /// <summary>
        /// Several header Int32 values are read and dropped; only the column and row counts are
        /// used.
        /// </summary>
        internal QvwTable(QvwFile owner, BinaryReader reader)
        {
            Owner = owner;
            Name = owner.ReadString(reader, true);
            LongName = owner.ReadScramble(reader);

            reader.ReadInt32();
            reader.ReadInt32();

            int colCount = reader.ReadInt32();

            int rowCount = reader.ReadInt32();

            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();

            // column data
            if (colCount < 0 || colCount > Remaining(reader))
            {
                throw new InvalidDataException();
            }
            columnInfo = new QvwColumnInfo[colCount];
            for (int i = 0; i < colCount; i++)
            {
                columnInfo[i] = new QvwColumnInfo(this, reader);
            }

            // Data exists only when both counts are positive; colCount is already known to be
            // non-negative.
            if (rowCount * colCount > 0)
            {
                int bytesPerRow = reader.ReadInt32();
                // Computed in long so that a large row count times row width cannot overflow
                // Int32; 1000 rows of 12 bytes gives 12000.
                long compressedDataSize = (long)bytesPerRow * rowCount;
                QvwDataBuffer data = new QvwDataBuffer();
                // Mode 2 stores the rows as a series of deflated chunks; otherwise the bytes are
                // stored plainly.
                if (owner.UseCompression == 2 && compressedDataSize > 0)
                {
                    LoadTableData(data, reader, compressedDataSize);
                }
                else
                {
                    if (compressedDataSize > Remaining(reader))
                    {
                        throw new InvalidDataException();
                    }
                    while (compressedDataSize > 0)
                    {
                        // Copies in chunks of at most 1024 bytes; 12000 bytes becomes eleven
                        // 1024-byte chunks and one of 736.
                        int toRead = (int)Math.Min(compressedDataSize, 1024L);
                        data.Add(reader.ReadBytes(toRead));
                        compressedDataSize -= toRead;
                    }
                }

                // Each cell is a symbol index packed into the row at rowOffset and looked up in
                // the column's field symbols.
                if (!Owner.IgnoreTableContent)
                {
                    try
                    {
                        for (int i = 0; i < rowCount; i++)
                        {
                            int rowOffset = i * bytesPerRow;
                            var row = new List<QvwField.Dual>();
                            for (int j = 0; j < colCount; j++)
                            {
                                QvwColumnInfo column = columnInfo[j];
                                int index = column.GetIndex(data, rowOffset);
                                var dual = column.Field.SymbolArray[index];
                                row.Add(dual);
                            }
                            rows.Add(row);
                        }
                    }
                    catch (Exception)
                    {
                        // Any decode failure drops every row, so a table is either fully decoded
                        // or empty.
                        rows.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Reads chunks until a zero size marks the end; the sizes must add up exactly to the
        /// expected total.
        /// </summary>
        void LoadTableData(QvwDataBuffer data, BinaryReader reader, long Total)
        {
            while (true)
            {
                int size = reader.ReadInt32(); // nPartialSize
                if (size == 0)
                {
                    break;
                }

                if (size < 0 || size > Total)
                {
                    throw new InvalidDataException();
                }

                // The chunk's declared size caps the decompressed length and must then equal it
                // exactly.
                var partial = Uncompress(reader, size);
                if (size != partial.Length)
                {
                    throw new InvalidDataException();
                }

                data.Add(partial);
                Total -= size;
            }

            if (Total != 0)
            {
                throw new InvalidDataException();
            }
        }

        private static long Remaining(BinaryReader reader)
        {
            return reader.BaseStream.Length - reader.BaseStream.Position;
        }

        /// <summary>
        /// Decompresses with no practical output cap.
        /// </summary>
        internal static byte[] Uncompress(BinaryReader reader)
        {
            return Uncompress(reader, int.MaxValue);
        }

        /// <summary>
        /// Same framing as QvwFile.Uncompress, but decompression stops with an error once the
        /// output would exceed maxLength.
        /// </summary>
        private static byte[] Uncompress(BinaryReader reader, int maxLength)
        {
            int size = reader.ReadInt32();
            if (size < 2 || size > Remaining(reader))
            {
                throw new InvalidDataException();
            }
            reader.ReadBytes(2);
            var data = reader.ReadBytes(size - 2);

            var result = new MemoryStream();
            var stream = new DeflateStream(new MemoryStream(data), CompressionMode.Decompress);
            var buffer = new byte[4096];
            int read;
            while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
            {
                if (result.Length + read > maxLength)
                {
                    throw new InvalidDataException();
                }
                result.Write(buffer, 0, read);
            }

            return result.ToArray();
        }
    }
}
