/*
 * Presents a list of byte arrays as one continuous byte sequence for reading. The indexer walks
 * the arrays in order, subtracting each length until the position falls inside one. Each lookup
 * therefore costs time linear in the number of arrays, and a position past the total throws
 * IndexOutOfRangeException.
 */
using System;
using System.Collections.Generic;

namespace Garvovex.QvwLibrary
{
    internal class QvwDataBuffer
    {
        private List<byte[]> buffers = new List<byte[]>();

        internal void Add(byte[] buffer) => this.buffers.Add(buffer);

        internal byte this[int index]
        {
            get
            {
                for (int bufferIndex = 0; bufferIndex < this.buffers.Count; ++bufferIndex)
                {
                    if (index < this.buffers[bufferIndex].Length)
                        return this.buffers[bufferIndex][index];
                    index -= this.buffers[bufferIndex].Length;
                }
                throw new IndexOutOfRangeException();
            }
        }

        private object GetBufferIndex(List<byte[]> buffers, int start) => throw new NotSupportedException();
    }
}
