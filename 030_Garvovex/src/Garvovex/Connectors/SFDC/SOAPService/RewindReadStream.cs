/*
 * Lets a caller peek at the first bytes of a stream that can't seek, then read it again from the
 * start. During the first pass, every byte read from the wrapped stream is also copied into an
 * in-memory buffer. StartSecondLoop rewinds that buffer once. After that, reads replay the
 * recorded bytes and then continue from the wrapped stream.
 */
using System;
using System.Linq;
using System.IO;

namespace Garvovex.Connectors.SFDC.SOAPService
{
    /// <summary>
    /// Wraps another stream and rewinds back to the origin one after second loop of reading
    /// Can be used with only small origin streams.
    /// </summary>
    public class RewindReadStream : Stream
    {
        private readonly MemoryStream _memoryStream;
        private readonly Stream _baseStream;

        /// <summary>
        /// True until StartSecondLoop runs. It chooses between recording reads and replaying them,
        /// and it only ever goes from true to false.
        /// </summary>
        private bool _isFirstLoop = true;

        public RewindReadStream(Stream baseStream, int rewindBufferSize = 4)
        {
            // rewindBufferSize is only the initial capacity. The buffer grows to hold every byte
            // read before the second loop starts.
            _memoryStream = new MemoryStream(rewindBufferSize);
            _baseStream = baseStream;
        }

        public void StartSecondLoop()
        {
            //should be called only for first loop
            if (!_isFirstLoop)
                throw new InvalidOperationException("Second Loop has been already started.");

            _isFirstLoop = false;
            // Rewinding the buffer, not the wrapped stream, makes the next Read return the
            // recorded bytes from the first one.
            _memoryStream.Seek(0, SeekOrigin.Begin);
        }

        public override void Flush()
        {
            throw new NotSupportedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // After the rewind, reads are served from the buffer while recorded bytes remain, so a
            // read that straddles the end returns only what is left. For example, after a 2-byte
            // peek, Read(buf, 0, 10) returns 2 and the next call goes to the wrapped stream.
            if (!_isFirstLoop)
            {
                //read bytes from memory stream if not beyond
                if (_memoryStream.Position < _memoryStream.Length)
                    return _memoryStream.Read(buffer, offset, count);
                else
                    return _baseStream.Read(buffer, offset, count);
            }
            else
            {
                //save bytes from base stream until end
                var readLength = _baseStream.Read(buffer, offset, count);
                // Records exactly readLength bytes, so a short or zero-length read adds nothing
                // extra to the replay.
                _memoryStream.Write(buffer, offset, readLength);
                return readLength;
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false;; } }
        public override long Length { get { return _baseStream.Length; } }
        public override long Position
        {
            get
            {
                return Math.Min(_baseStream.Position, _memoryStream.Position);
            }
            set
            {
                throw new NotSupportedException();
            }
        }
    }

}
