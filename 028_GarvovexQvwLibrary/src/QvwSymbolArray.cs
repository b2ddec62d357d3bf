/*
 * Holds a field's values as Dual entries read from the stream and maps an index to a value. With
 * number type 6 each entry is a raw Int32; otherwise each is a full Dual record.
 */
using System.Collections.Generic;
using System.IO;

namespace Garvovex.QvwLibrary
{
    internal class QvwSymbolArray
    {
        private const int FAST_FIX = 6;

        public QvwSymbolArray(QvwFile owner, int numberType, BinaryReader reader)
        {
            this.GhostSize = reader.ReadInt32();
            // A nonzero GhostSize means no entries follow. DualArray then stays null, and the
            // indexer makes up values instead.
            if (this.GhostSize != 0)
                return;
            long capacity = (long)reader.ReadInt32();
            // A negative count is rejected with InvalidDataException before any entries are read.
            if (capacity < 0L)
                throw new InvalidDataException();
            List<QvwField.Dual> dualArray = new List<QvwField.Dual>();
            if (numberType == FAST_FIX)
            {
                for (int index = 0; (long)index < capacity; ++index)
                    dualArray.Add(new QvwField.Dual(reader.ReadInt32()));
            }
            else
            {
                for (int index = 0; (long)index < capacity; ++index)
                    dualArray.Add(new QvwField.Dual(owner, reader));
            }
            this.DualArray = dualArray.ToArray();
        }

        public int GhostSize { get; private set; }

        public QvwField.Dual[] DualArray { get; private set; }

        public QvwField.Dual this[int ix]
        {
            get
            {
                // Index -2 gives the null Dual. With no array, index i gives the integer i+1, so 0
                // gives 1. An index out of range gives a text Dual made of a fixed prefix and the
                // index.
                if (ix == -2)
                    return QvwField.Dual.Null;
                if (this.DualArray == null)
                    return new QvwField.Dual(ix + 1);
                return ix < 0 || ix >= this.DualArray.Length ? new QvwField.Dual("#%&¤ " + (object)ix) : this.DualArray[ix];
            }
        }
    }
}
