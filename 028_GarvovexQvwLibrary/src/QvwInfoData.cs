/*
 * Reads one length-prefixed UTF-8 text attached to a field. The last byte is dropped as a
 * terminator, so a length of 0 or 1 gives an empty string.
 */
using System.IO;
using System.Text;

namespace Garvovex.QvwLibrary
{
    internal class QvwInfoData
    {
        public QvwInfoData(QvwField owner, BinaryReader reader)
        {
            this.Owner = owner;
            int count = reader.ReadInt32();
            byte[] buffer = reader.ReadBytes(count);
            this.Text = buffer.Length != 0 ? Encoding.UTF8.GetString(buffer, 0, buffer.Length - 1) : "";
        }

        public QvwField Owner { get; private set; }

        public string Text { get; private set; }
    }
}
