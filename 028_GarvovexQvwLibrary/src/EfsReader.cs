/*
 * A BinaryReader over a file opened read-only, adding absolute seeks, the stream length and an
 * all-or-nothing buffer read.
 */
using System.IO;

namespace Garvovex.QvwLibrary
{
    public class EfsReader : BinaryReader
    {
        public long Length => this.BaseStream.Length;

        public long Seek(long offset) => this.BaseStream.Seek(offset, SeekOrigin.Begin);

        public void Read(byte[] buffer)
        {
            // A single Stream.Read may return fewer bytes than asked for. A shortfall isn't
            // retried, so callers get either a full buffer or an EfsException.
            if (this.BaseStream.Read(buffer, 0, buffer.Length) != buffer.Length)
                throw new EfsException("Read error");
        }

        public EfsReader(string filename)
          : base((Stream)new FileStream(filename, FileMode.Open, FileAccess.Read))
        {
        }
    }
}
