/*
 * Describes where one table column's value index sits in a packed row: a bit offset and width
 * within the row's bytes, plus a bias added afterward. The constructor reads a fixed 27-byte
 * record of six Int32s and three bytes, then resolves the column's field by number through the
 * table's owner. GetIndex pulls the bits out of a QvwDataBuffer starting at a row's byte position
 * and adds Bias.
 */
using System;
using System.IO;

namespace Garvovex.QvwLibrary
{
    public class QvwColumnInfo
    {
        internal QvwColumnInfo(QvwTable owner, BinaryReader reader)
        {
            this.Owner = owner;
            reader.ReadInt32();
            int index = reader.ReadInt32();
            this.Bias = reader.ReadInt32();
            reader.ReadInt32();
            this.BitOffset = reader.ReadInt32();
            this.BitWidth = reader.ReadInt32();
            reader.ReadByte();
            reader.ReadByte();
            reader.ReadByte();
            this.Field = owner.Owner.GetField(index);
        }

        public QvwTable Owner { get; private set; }

        public QvwField Field { get; private set; }

        public int BitOffset { get; private set; }

        public int BitWidth { get; private set; }

        public int Bias { get; private set; }

        private int GetRawIndex(QvwDataBuffer buffer, int at)
        {
            // A zero-width column stores nothing, so GetIndex then returns just Bias.
            if (this.BitWidth == 0)
                return 0;
            // Only the bytes the field spans are read. For example, BitOffset 10 with BitWidth 9
            // spans bytes at+1 through at+2.
            int firstByte = at + this.BitOffset / 8;
            int lastByte = at + (this.BitOffset + this.BitWidth - 1) / 8;
            int bits = (int)buffer[firstByte];
            // Bytes are combined little-endian: the k-th extra byte is shifted left by 8·k bits
            // before it is added.
            for (int extraBytes = lastByte - firstByte, byteNo = 1; byteNo <= extraBytes; ++byteNo)
            {
                int byteValue = (int)buffer[firstByte + byteNo];
                for (int shift = byteNo; shift > 0; --shift)
                    byteValue <<= 8;
                bits = byteValue + bits;
            }
            // Shifting out the offset's bits within the first byte aligns the field to bit 0. In
            // the example this is (b1 + b2<<8) >> 2.
            if (this.BitOffset != 0)
                bits >>= this.BitOffset % 8;
            // Each mask keeps exactly BitWidth low bits; width 9 keeps 511. Widths above 20 throw
            // NotSupportedException.
            switch (this.BitWidth)
            {
                case 1:
                    return bits & 1;
                case 2:
                    return bits & 3;
                case 3:
                    return bits & 7;
                case 4:
                    return bits & 15;
                case 5:
                    return bits & 31;
                case 6:
                    return bits & 63;
                case 7:
                    return bits & 127;
                case 8:
                    return bits & (int)byte.MaxValue;
                case 9:
                    return bits & 511;
                case 10:
                    return bits & 1023;
                case 11:
                    return bits & 2047;
                case 12:
                    return bits & 4095;
                case 13:
                    return bits & 8191;
                case 14:
                    return bits & 16383;
                case 15:
                    return bits & 32767;
                case 16:
                    return bits & (int)ushort.MaxValue;
                case 17:
                    return bits & 131071;
                case 18:
                    return bits & 262143;
                case 19:
                    return bits & 524287;
                case 20:
                    return bits & 1048575;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// For example, a raw value of 5 with Bias -2 gives 3.
        /// </summary>
        internal int GetIndex(QvwDataBuffer buffers, int at) => this.GetRawIndex(buffers, at) + this.Bias;
    }
}
