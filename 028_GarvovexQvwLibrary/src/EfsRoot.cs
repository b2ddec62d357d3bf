/*
 * Finds the container's table of contents by scanning the file's tail for a four-byte marker and
 * reading the header that starts 252 bytes before it. The header holds both 32-bit and 64-bit
 * offset and size pairs, plus a flag that chooses which pair applies; that flag is exposed as
 * Large.
 */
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
            // At most the last 16384 bytes are searched, and a file under 256 bytes is rejected
            // before any scan.
            long tailLength = Math.Min(16384L, reader.Length);
            if (tailLength < 256L)
                throw new EfsException("File too short");
            byte[] tail = new byte[tailLength];
            long tailStart = reader.BaseStream.Seek((long)-tail.Length, SeekOrigin.End);
            reader.Read(tail);
            int markerAt = tail.Length - 4;
            // Scanning backward from the end finds the last marker. If no marker occurs, the
            // offset, size and count stay zero and no error is raised.
            while (markerAt >= 0)
            {
                if (tail[markerAt] == (byte)69 && tail[markerAt + 1] == (byte)88 && (tail[markerAt + 2] == (byte)69 && tail[markerAt + 3] == (byte)88))
                {
                    reader.Seek(tailStart + (long)markerAt - 252L);
                    uint tocOffset32 = reader.ReadUInt32();
                    uint tocSize32 = reader.ReadUInt32();
                    reader.ReadUInt32();
                    uint largeFlag = reader.ReadUInt32();
                    this.m_Large = largeFlag != 0U;
                    long tocOffset64 = reader.ReadInt64();
                    long tocSize64 = reader.ReadInt64();
                    reader.ReadInt64();
                    this.m_TocSize = this.m_Large ? tocSize64 : (long)tocSize32;
                    this.m_TocOffset = this.m_Large ? tocOffset64 : (long)tocOffset32;
                    // Rejects a header whose table would run past the end of the file.
                    if (this.m_TocOffset + this.m_TocSize > reader.Length)
                        throw new EfsException("TOC: Invalid offset");
                    // Each entry is 256 bytes, matching the 224-byte name plus the 32 bytes of
                    // fields that EfsTocEntry reads. For example, a size of 2560 gives 10 entries,
                    // and any remainder is dropped.
                    this.m_TocCount = (int)(this.m_TocSize / 256L);
                    break;
                }
                --markerAt;
            }
        }

        public long TocOffset => this.m_TocOffset;

        public int TocCount => this.m_TocCount;

        public bool Large => this.m_Large;
    }
}
