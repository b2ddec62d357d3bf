using System;
using System.IO;

namespace Garvovex.QvwLibrary
{
    internal class EfsRoot
    {
        private QvwFile m_File;
        private bool m_Large;
        private long m_TocSize;
        private long m_TocOffset;
        private int m_TocCount;

        public EfsRoot(QvwFile file, EfsReader reader)
        {
            this.m_File = file;
            long num1 = Math.Min(16384L, reader.Length);
            if (num1 < 256L)
                throw new EfsException("File too short");
            byte[] numArray = new byte[num1];
            long num2 = reader.BaseStream.Seek((long)-numArray.Length, SeekOrigin.End);
            reader.Read(numArray);
            int num3 = numArray.Length - 4;
            while (num3 >= 0)
            {
                if (numArray[num3] == (byte)69 && numArray[num3 + 1] == (byte)88 && (numArray[num3 + 2] == (byte)69 && numArray[num3 + 3] == (byte)88))
                {
                    reader.Seek(num2 + (long)num3 - 252L);
                    uint num4 = reader.ReadUInt32();
                    uint num5 = reader.ReadUInt32();
                    reader.ReadUInt32();
                    uint num6 = reader.ReadUInt32();
                    this.m_Large = num6 != 0U;
                    long num7 = reader.ReadInt64();
                    long num8 = reader.ReadInt64();
                    reader.ReadInt64();
                    this.m_TocSize = this.m_Large ? num8 : (long)num5;
                    this.m_TocOffset = this.m_Large ? num7 : (long)num4;
                    if (this.m_TocOffset + this.m_TocSize > reader.Length)
                        throw new EfsException("TOC: Invalid offset");
                    this.m_TocCount = (int)(this.m_TocSize / 256L);
                    break;
                }
                --num3;
            }
        }

        public long TocOffset => this.m_TocOffset;

        public int TocCount => this.m_TocCount;

        public bool Large => this.m_Large;
    }
}
