/*
 * Loads one field's definition from the binary document stream: display attributes, symbol array,
 * sort criteria, flags, info texts, macros and range settings. Load must read in exact stream
 * order, because every read advances the shared reader and many values are read only to step past
 * them. When the document uses compression, some blocks come as chunks; ReadTo gathers such a
 * block into a memory stream, and a nested reader parses it while the main reader carries on after
 * it. Dual is the value type stored in the symbol array, and FieldAttributes and SortCriteria are
 * plain records filled during Load.
 */
using System.Collections.Generic;
using System.IO;

namespace Garvovex.QvwLibrary
{
    public class QvwField
    {
        /// <summary>
        /// Number type whose symbol array is stored inline and never goes through ReadTo.
        /// QvwSymbolArray uses the same constant to read raw Int32 entries.
        /// </summary>
        private const int FAST_FIX = 6;
        private const int ALL_BAD = 1;
        /// <summary>
        /// Filled by Load with the field's info texts, in stream order.
        /// </summary>
        private List<QvwInfoData> infoData = new List<QvwInfoData>();

        public QvwFile Owner { get; private set; }

        public string Name { get; private set; }

        public QvwField.FieldAttributes DefAttr { get; private set; }

        public QvwField.FieldAttributes CurAttr { get; private set; }

        public int GhostSize { get; private set; }

        public int NumberType { get; private set; }

        public QvwField.SortCriteria DefaultSortCriteria { get; private set; }

        public int SurviveExec { get; private set; }

        public int LegacyAndMode { get; private set; }

        public int CalculateAlternatives { get; private set; }

        public int MyNumber { get; private set; }

        public int CanAnd { get; private set; }

        public int IsSynthetic { get; private set; }

        public int IsSemantic { get; private set; }

        public int SemanticOnVarNo { get; private set; }

        public int SemanticTableNo { get; private set; }

        public int DefaultTextAdjust { get; private set; }

        public int DefaultNumAdjust { get; private set; }

        /// <summary>
        /// Sets only the owner and name. Everything else keeps its default until Load runs.
        /// </summary>
        public QvwField(QvwFile file, string name)
        {
            this.Owner = file;
            this.Name = name;
        }

        internal void Load(BinaryReader reader)
        {
            // Default attributes come before current attributes in the stream.
            this.DefAttr = this.LoadFieldAttributes(reader);
            this.CurAttr = this.LoadFieldAttributes(reader);
            this.NumberType = reader.ReadInt32();
            reader.ReadInt32();
            bool symbolArrayLoaded = false;
            // Number type 6 is always read inline from the main reader, even when the document
            // uses compression.
            if (this.NumberType == FAST_FIX)
            {
                this.SymbolArray = this.LoadBaseSymbolArray(reader, this.NumberType);
                symbolArrayLoaded = true;
            }
            if (!symbolArrayLoaded)
            {
                // With compression on, the symbol array sits in a chunked block. Reading it
                // through ReadTo leaves the main reader positioned after the whole block.
                if (this.Owner.UseCompression != 0)
                {
                    BinaryReader chunkReader = new BinaryReader(this.ReadTo(reader));
                    this.SymbolArray = this.LoadBaseSymbolArray(chunkReader, this.NumberType);
                }
                else
                    this.SymbolArray = this.LoadBaseSymbolArray(reader, this.NumberType);
            }
            this.DefaultSortCriteria = this.LoadSortCriteria(reader);
            this.SurviveExec = reader.ReadInt32();
            this.LegacyAndMode = reader.ReadInt32();
            this.CalculateAlternatives = reader.ReadInt32();
            this.MyNumber = reader.ReadInt32();
            // Number of QvwInfoData records, which are read further down once the info block is
            // reached.
            int infoDataCount = reader.ReadInt32();
            reader.ReadInt32();
            // Documents whose FileType is 1701 carry one extra Int32 here.
            if (this.Owner.FileType == 1701)
                reader.ReadInt32();
            this.CanAnd = reader.ReadInt32();
            reader.ReadByte();
            reader.ReadInt32();
            reader.ReadInt32();
            this.IsSynthetic = reader.ReadInt32();
            this.IsSemantic = reader.ReadInt32();
            // The two semantic numbers are present only when IsSemantic is nonzero.
            if (this.IsSemantic != 0)
            {
                this.SemanticOnVarNo = reader.ReadInt32();
                this.SemanticTableNo = reader.ReadInt32();
            }
            int num3 = reader.ReadInt32();
            // Any nonzero value here stops loading with NotSupportedException.
            if (num3 != 0)
                throw new System.NotSupportedException();
            // Since num3 is zero by this point, this block runs only when there are info entries.
            // Two strings come before the entries and are discarded.
            if (infoDataCount != 0 || num3 != 0)
            {
                this.Owner.ReadString(reader, true);
                this.Owner.ReadString(reader, true);
                if (this.Owner.UseCompression != 0)
                {
                    // When compression is on, the info records come from their own unpacked block;
                    // otherwise they are read straight from the stream.
                    BinaryReader chunkReader = new BinaryReader(this.ReadTo(reader));
                    for (int index = 0; index < infoDataCount; ++index)
                    {
                        QvwInfoData qvwInfoData = new QvwInfoData(this, chunkReader);
                        this.infoData.Add(qvwInfoData);
                    }
                }
                else
                {
                    for (int index = 0; index < infoDataCount; ++index)
                    {
                        QvwInfoData qvwInfoData = new QvwInfoData(this, reader);
                        this.infoData.Add(qvwInfoData);
                    }
                }
            }
            reader.ReadInt32();
            // A counted list of doubles is read and discarded.
            int doubleCount = reader.ReadInt32();
            for (int index = 0; index < doubleCount; ++index)
                reader.ReadDouble();
            reader.ReadInt32();
            reader.ReadInt32();
            reader.ReadInt32();
            this.DefaultNumAdjust = reader.ReadInt32();
            this.DefaultTextAdjust = reader.ReadInt32();
            reader.ReadByte();
            // Three macro strings, in change, select and unlock order.
            this.OnChangeMacro = this.Owner.ReadString(reader, true);
            this.OnSelectMacro = this.Owner.ReadString(reader, true);
            this.OnUnlockMacro = this.Owner.ReadString(reader, true);
            this.DefaultMultiLine = reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            this.RangeLoInclusive = reader.ReadByte();
            this.RangeHiInclusive = reader.ReadByte();
            // FixRangeLen is the last value of the field record, and the reader is left right
            // after it.
            this.FixRangeLen = reader.ReadDouble();
        }

        /// <summary>
        /// Passing numberType lets QvwSymbolArray choose between raw Int32 entries and full Dual
        /// records.
        /// </summary>
        private QvwSymbolArray LoadBaseSymbolArray(BinaryReader reader, int numberType) => new QvwSymbolArray(this.Owner, numberType, reader);

        /// <summary>
        /// Reads three Int32s and three strings, then a trailing Int32 that must be zero; any other
        /// value throws QvwException.
        /// </summary>
        private QvwField.FieldAttributes LoadFieldAttributes(
          BinaryReader reader)
        {
            QvwField.FieldAttributes fieldAttributes = new QvwField.FieldAttributes()
            {
                Type = reader.ReadInt32(),
                nDec = reader.ReadInt32(),
                UseThou = reader.ReadInt32(),
                Fmt = this.Owner.ReadString(reader, false),
                Dec = this.Owner.ReadString(reader, false),
                Thou = this.Owner.ReadString(reader, false)
            };
            return reader.ReadInt32() == 0 ? fieldAttributes : throw new QvwException("Unknown field attribute");
        }

        /// <summary>
        /// Reads six flag bytes and an expression string. The owner then consumes the dynamic
        /// properties that follow, so Load resumes after them.
        /// </summary>
        private QvwField.SortCriteria LoadSortCriteria(
          BinaryReader reader)
        {
            QvwField.SortCriteria sortCriteria = new QvwField.SortCriteria()
            {
                SortByState = reader.ReadByte(),
                SortByFrequency = reader.ReadByte(),
                SortByNumeric = reader.ReadByte(),
                SortByAscii = reader.ReadByte(),
                SortByLoadOrder = reader.ReadByte(),
                SortByExpression = reader.ReadByte(),
                Expression = this.Owner.ReadString(reader, false)
            };
            this.Owner.ReadDynamicProperties(reader);
            return sortCriteria;
        }

        /// <summary>
        /// Upper bound for a chunk's packed size: the length, plus one per started thousand, plus
        /// 20. For example, 1000 gives 1021 and 2500 gives 2523.
        /// </summary>
        private static int GzCalcLen(int Len) => Len + (Len + 999) / 1000 + 20;

        /// <summary>
        /// Reads a block header (total size, then chunk size) and the chunks after it into a memory
        /// stream rewound to 0. A negative 32-bit size means a 64-bit size follows.
        /// </summary>
        private Stream ReadTo(BinaryReader reader)
        {
            int size32 = reader.ReadInt32();
            long totalSize;
            if (size32 < 0)
            {
                totalSize = reader.ReadInt64();
            }
            else
            {
                totalSize = size32;
            }
            int chunkSize = reader.ReadInt32();
            // A chunk size below 1 would never advance the loop below, so it is rejected unless
            // the block is empty.
            if (chunkSize < 1 && totalSize != 0L)
                throw new QvwException("Invalid ChunkSize");
            long chunkLength = (long)chunkSize;
            int packedLength = QvwField.GzCalcLen((int)System.Math.Min(totalSize, chunkLength));
            MemoryStream buffer = new MemoryStream();
            // For example, a total of 2500 with chunks of 1000 writes at offsets 0, 1000 and 2000,
            // and the last chunk is limited to 500 bytes.
            for (long offset = 0; offset < totalSize; offset += chunkLength)
            {
                int readLength = (int)System.Math.Min(chunkLength, totalSize - offset);
                if (this.Owner.UseCompression != 0)
                {
                    // Each compressed chunk is unpacked by the file and written at its own offset.
                    byte[] chunk = QvwFile.Uncompress(reader);
                    buffer.Position = offset;
                    buffer.Write(chunk, 0, chunk.Length);
                }
                else
                {
                    byte[] chunk = reader.ReadBytes(readLength);
                    // Uncompressed chunks are read at their exact length and unscrambled in place
                    // by the owner.
                    this.Owner.Unscramble(chunk);
                    buffer.Position = offset;
                    buffer.Write(chunk, 0, chunk.Length);
                }
            }
            // Cuts off anything a chunk wrote past the declared size, so the stream holds exactly
            // totalSize bytes.
            if (buffer.Length > totalSize)
                buffer.SetLength(totalSize);
            // Rewound so the nested BinaryReader starts at the first byte.
            buffer.Position = 0L;
            return (Stream)buffer;
        }

        /// <summary>
        /// Set by Load. Values are looked up by index through QvwSymbolArray's indexer.
        /// </summary>
        internal QvwSymbolArray SymbolArray { get; private set; }

        public string OnChangeMacro { get; set; }

        public string OnSelectMacro { get; set; }

        public string OnUnlockMacro { get; set; }

        public byte DefaultMultiLine { get; set; }

        public byte RangeLoInclusive { get; set; }

        public byte RangeHiInclusive { get; set; }

        public double FixRangeLen { get; set; }

        /// <summary>
        /// A value that can carry text, a double and an int at once. Kind is a bit set in which 4
        /// marks Text, 2 marks Double and 1 marks Int.
        /// </summary>
        public struct Dual
        {
            public byte Kind;
            public string Text;
            public int Int;
            public double Double;
            /// <summary>
            /// Has Kind 0 and a NaN double. QvwSymbolArray returns it for index -2.
            /// </summary>
            public static QvwField.Dual Null = new QvwField.Dual(double.NaN);

            /// <summary>
            /// Reads the kind byte, then only the parts it flags, in text, double, int order. Parts
            /// that are absent become null, NaN or 0.
            /// </summary>
            public Dual(QvwFile owner, BinaryReader reader)
            {
                byte kind = reader.ReadByte();
                this.Kind = kind;
                this.Text = ((uint)kind & 4U) > 0U ? owner.ReadString(reader, false) : (string)null;
                this.Double = ((uint)kind & 2U) > 0U ? reader.ReadDouble() : double.NaN;
                this.Int = ((uint)kind & 1U) > 0U ? reader.ReadInt32() : 0;
            }

            public Dual(string text)
            {
                this.Kind = (byte)4;
                this.Text = text;
                this.Double = double.NaN;
                this.Int = 0;
            }

            public Dual(int p)
            {
                this.Kind = (byte)1;
                this.Text = (string)null;
                this.Double = double.NaN;
                this.Int = p;
            }

            /// <summary>
            /// A NaN double gives Kind 0, the same as Null.
            /// </summary>
            public Dual(double p)
            {
                this.Kind = (byte)2;
                if (double.IsNaN(p))
                    this.Kind = (byte)0;
                this.Text = (string)null;
                this.Double = p;
                this.Int = 0;
            }

            /// <summary>
            /// Text wins over Double, and Double wins over Int. For example, Kind 3 prints the
            /// double and Kind 0 prints an empty string.
            /// </summary>
            public override string ToString()
            {
                if (((uint)this.Kind & 4U) > 0U)
                    return this.Text;
                return ((uint)this.Kind & 2U) > 0U ? this.Double.ToString() : (((int)this.Kind & 1) == 0 ? "" : this.Int.ToString());
            }
        }

        public struct FieldAttributes
        {
            public int Type;
            public int nDec;
            public int UseThou;
            public string Fmt;
            public string Dec;
            public string Thou;
        }

        /// <summary>
        /// Sort flags in their stored order, followed by the sort expression.
        /// </summary>
        public struct SortCriteria
        {
            public byte SortByState;
            public byte SortByFrequency;
            public byte SortByNumeric;
            public byte SortByAscii;
            public byte SortByLoadOrder;
            public byte SortByExpression;
            public string Expression;
        }
    }
}
