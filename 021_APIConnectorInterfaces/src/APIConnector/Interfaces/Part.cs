/*
 * Accumulates incoming byte reads into blocks of the size given to the constructor. CopyIn fills
 * the current block and holds any overflow as leftovers. Callers read Bytes once IsFull is true,
 * then call Reset, which starts a fresh block seeded with those leftovers.
 */
using System;
using System.Linq;

namespace APIConnector.Interfaces
{
    public class Part
    {
        private readonly int _byteBlockSize;
        private byte[] _partBuffer;
        private int _bytesCopiedToPartBuffer;
        private bool _bytesCopiedIn;

        /// <summary>
        /// Returns a new array holding only the filled prefix of the block, so the unfilled tail is
        /// never exposed.
        /// </summary>
        public byte[] Bytes
        {
            get
            {
                var arr = new byte[_bytesCopiedToPartBuffer];
                Array.Copy(_partBuffer, arr, arr.Length);
                return arr;
            }
        }

        public bool HasBytes => _bytesCopiedIn;
        public bool IsFull => _partBuffer.Length - _bytesCopiedToPartBuffer <= 0;
        public bool HasLeftOvers => _leftOvers.Any();


        /// <summary>
        /// The field initializer runs before the constructor body, so the Reset call there finds no
        /// leftovers.
        /// </summary>
        private byte[] _leftOvers = new byte[0];

        public Part(int byteBlockSize)
        {
            _byteBlockSize = byteBlockSize;
            Reset();
        }

        /// <summary>
        /// Only the first bytesReadCount bytes of bytes are used. For example, with a block size of
        /// 10 that already holds 8 bytes, a read of 5 puts 2 bytes into the block and keeps 3 as
        /// leftovers.
        /// </summary>
        public void CopyIn(byte[] bytes, int bytesReadCount)
        {
            var spaceLeftInPart = _partBuffer.Length - _bytesCopiedToPartBuffer;
            if (spaceLeftInPart <= 0)
            {
                // With no space left, the whole read becomes the leftovers and replaces any held
                // ones.
                _leftOvers = new byte[bytesReadCount];
                Array.Copy(bytes, _leftOvers, bytesReadCount);

            }
            else if (spaceLeftInPart < bytesReadCount)
            {
                Array.Copy(bytes, 0, _partBuffer, _bytesCopiedToPartBuffer, spaceLeftInPart);
                _bytesCopiedToPartBuffer += spaceLeftInPart;
                _bytesCopiedIn = true;

                var leftOverLength = bytesReadCount - spaceLeftInPart;
                _leftOvers = new byte[leftOverLength];
                Array.Copy(bytes, spaceLeftInPart, _leftOvers, 0, leftOverLength);
            }
            else
            {
                Array.Copy(bytes, 0, _partBuffer, _bytesCopiedToPartBuffer, bytesReadCount);
                _bytesCopiedToPartBuffer += bytesReadCount;
                _bytesCopiedIn = true;
                _leftOvers = new byte[0]; //can't be leftovers if not full that means previous loop was consumed
            }
        }

        public void Reset()
        {
            _partBuffer = new byte[_byteBlockSize];
            _bytesCopiedToPartBuffer = 0;
            _bytesCopiedIn = false;
            // Carried-over bytes become the start of the new block and count as copied, so
            // HasBytes is true straight away.
            if (_leftOvers.Length > 0)
            {
                Array.Copy(_leftOvers, _partBuffer, _leftOvers.Length);
                _bytesCopiedToPartBuffer += _leftOvers.Length;
                _bytesCopiedIn = true;
                _leftOvers = new byte[0];
            }

        }
    }
}
