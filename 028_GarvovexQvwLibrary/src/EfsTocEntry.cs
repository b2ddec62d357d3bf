/*
 * Reads one 256-byte table-of-contents entry: a zero-terminated UTF-8 name, then offsets and sizes
 * in both widths. GetBytes loads the entry's bytes from the file only when asked.
 */
using System.IO;
using System.Text;

namespace Garvovex.QvwLibrary
{
    public class EfsTocEntry
    {
        private QvwFile m_File;
        private uint m_CheckSum;
        private long m_FileSize;
        private long m_FileOffset;
        private string m_FileName;
        private bool m_Large;

        public EfsTocEntry(QvwFile file, EfsReader reader)
        {
            this.m_File = file;
            byte[] buffer = reader.ReadBytes(224);
            int index;
            // The name ends at the first zero byte, or fills all 224 bytes if there is none.
            for (index = 0; index < buffer.Length && buffer[index] != (byte)0; ++index)
                ;
            this.m_FileName = Encoding.UTF8.GetString(buffer, 0, index);
            long fileOffset64 = reader.ReadInt64();
            long fileSize64 = reader.ReadInt64();
            this.m_Large = reader.ReadUInt32() != 0U;
            this.m_CheckSum = reader.ReadUInt32();
            uint fileOffset32 = reader.ReadUInt32();
            uint fileSize32 = reader.ReadUInt32();
            // The owning file's Large flag picks the 64-bit or the 32-bit pair.
            this.m_FileSize = this.m_File.Large ? fileSize64 : (long)fileSize32;
            this.m_FileOffset = this.m_File.Large ? fileOffset64 : (long)fileOffset32;
        }

        public string FileName => this.m_FileName;

        public long FileSize => this.m_FileSize;

        public long FileOffset => this.m_FileOffset;

        public byte[] GetBytes()
        {
            // Each call opens its own reader on the file, so no stream position is shared with
            // other entries. A short read throws EfsException.
            using (EfsReader reader = new EfsReader(this.m_File.FileName))
            {
                reader.Seek(this.FileOffset);
                byte[] buffer = new byte[this.FileSize];
                reader.Read(buffer);
                return buffer;
            }
        }

        /// <summary>
        /// Lower-cased and with the leading dot, so "Data.QVD" gives ".qvd". It is empty when the
        /// name has no extension.
        /// </summary>
        public string Extension => Path.GetExtension(this.m_FileName).ToLowerInvariant();
    }
}
