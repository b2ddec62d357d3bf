/*
 * Reads one document variable: the name comes from its QdlData entry and the expression from the
 * binary stream. The other stream values are read in order only to step past them, and a trailing
 * nonzero Int32 throws InvalidDataException.
 */
using Garvovex.Qdl;
using System.IO;

namespace Garvovex.QvwLibrary
{
    public class QvwVariable
    {
        private QdlData data;

        public QvwVariable(QvwFile owner, QdlData data, BinaryReader reader)
        {
            this.Owner = owner;
            this.data = data;
            this.Name = data["Name"].Text;
            reader.ReadByte();
            this.Expression = this.Owner.ReadString(reader, false);
            // A nonzero flag byte means an extra string follows, which is skipped.
            if (reader.ReadByte() != (byte)0)
                this.Owner.ReadString(reader, false);
            reader.ReadDouble();
            int stringCount = reader.ReadInt32();
            for (int index = 0; index < stringCount; ++index)
                this.Owner.ReadString(reader, false);
            if (reader.ReadInt32() != 0)
                throw new InvalidDataException();
        }

        public string Name { get; private set; }

        public string Expression { get; private set; }

        public QvwFile Owner { get; private set; }
    }
}
