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
            if (this.BitWidth == 0)
                return 0;
            int num1 = at + this.BitOffset / 8;
            int num2 = at + (this.BitOffset + this.BitWidth - 1) / 8;
            int num3 = (int)buffer[num1];
            for (int index = num2 - num1, length = 1; length <= index; ++length)
            {
                int num4 = (int)buffer[num1 + length];
                for (int shift = length; shift > 0; --shift)
                    num4 <<= 8;
                num3 = num4 + num3;
            }
            if (this.BitOffset != 0)
                num3 >>= this.BitOffset % 8;
            switch (this.BitWidth)
            {
                case 1:
                    return num3 & 1;
                case 2:
                    return num3 & 3;
                case 3:
                    return num3 & 7;
                case 4:
                    return num3 & 15;
                case 5:
                    return num3 & 31;
                case 6:
                    return num3 & 63;
                case 7:
                    return num3 & 127;
                case 8:
                    return num3 & (int)byte.MaxValue;
                case 9:
                    return num3 & 511;
                case 10:
                    return num3 & 1023;
                case 11:
                    return num3 & 2047;
                case 12:
                    return num3 & 4095;
                case 13:
                    return num3 & 8191;
                case 14:
                    return num3 & 16383;
                case 15:
                    return num3 & 32767;
                case 16:
                    return num3 & (int)ushort.MaxValue;
                case 17:
                    return num3 & 131071;
                case 18:
                    return num3 & 262143;
                case 19:
                    return num3 & 524287;
                case 20:
                    return num3 & 1048575;
                default:
                    throw new NotSupportedException();
            }
        }

        internal int GetIndex(QvwDataBuffer buffers, int at) => this.GetRawIndex(buffers, at) + this.Bias;
    }
}
