/*
 * Wraps a source stream with a read-ahead buffer that a background thread fills, so the source is
 * drained in chunks of up to 1 MB while a consumer reads at its own pace. The constructor starts
 * the filler thread, which appends each chunk to a 10 MB buffer. Read takes bytes from the front
 * of that buffer and shifts the rest down. Both sides share availableData, the finished and
 * disposed flags and any captured source error, all guarded by syncObject. Each side waits by
 * sleeping 100 ms between checks.
 */
using System;
using System.IO;
using System.Threading;

namespace Garvovex.Connectors.SFDC.Core
{
    public class CachedStream : Stream
    {
        private Stream _source;
        private bool _isFinished;
        private bool _isDisposed;
        private Exception _error;
        /// <summary>
        /// Guards every shared field. The filler thread also holds it while calling _source.Read,
        /// so Read and Dispose wait for a source read already in progress to return.
        /// </summary>
        private object syncObject = new object();
        /// <summary>
        /// Count of unread bytes, which always sit at the start of _buffer.
        /// </summary>
        private int availableData;
        private byte[] _buffer = new byte[10485760];
        private byte[] _tempBuffer = new byte[1048576];

        public CachedStream(Stream source)
        {
            _source = source;

            Thread thread = new Thread(delegate()
            {
                int readed;
                int totalWrited = 0;
                while (true)
                {
                    bool dataOverflowBuffer;

                    lock (syncObject)
                    {
                        if (_isDisposed)
                            break;
                        try
                        {
                            readed = _source.Read(_tempBuffer, 0, _tempBuffer.Length);
                        }
                        catch (Exception ex)
                        {
                            // The error is kept for Read, which throws it only after every byte
                            // buffered before the failure has been consumed.
                            _error = ex;
                            _isFinished = true;
                            break;
                        }
                        // A chunk that would push the buffer past 10 MB stays in _tempBuffer. The
                        // thread then sleeps until Read frees enough room or the stream is
                        // disposed.
                        dataOverflowBuffer = (availableData + readed) > _buffer.Length;
                    }
                    while (dataOverflowBuffer)
                    {
                        Thread.Sleep(100);
                        lock (syncObject)
                        {
                            dataOverflowBuffer = !_isDisposed && (availableData + readed) > _buffer.Length;
                        }
                    }

                    lock (syncObject)
                    {
                        if (_isDisposed)
                            break;
                        Array.Copy(_tempBuffer, 0, _buffer, availableData, readed);

                        if (readed > 0)
                        {
                            availableData += readed;
                            totalWrited += readed;
                        }
                        else
                        {
                            // A zero-byte source read marks the end, and Read returns 0 once the
                            // buffer is empty.
                            _isFinished = true;
                            break;
                        }
                    }
                }
            });
            thread.Start();
        }

        public override bool CanWrite
        {
            get { return false; }
        }

        public override bool CanRead
        {
            get { return true; }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotImplementedException();
        }

        public override void SetLength(long value)
        {
            throw new NotImplementedException();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotImplementedException();
        }

        public override void Flush()
        {
            throw new NotImplementedException();
        }

        public override long Position
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public override long Length
        {
            get { throw new NotImplementedException(); }
        }

        public override bool CanSeek
        {
            get { return false; }
        }


        public override int Read(byte[] buffer, int offset, int count)
        {
			if(count == 0)
				return 0;
				
            bool waitForData = false;
            lock (syncObject)
            {
                // Waits until the filler has buffered something or has finished. A finished, empty
                // stream with no error falls through and returns 0.
                waitForData = availableData == 0 && !_isFinished;
            }

            while (waitForData)
            {
                Thread.Sleep(100);
                lock (syncObject)
                {
                    waitForData = availableData == 0 && !_isFinished;
                }
            }

            lock (syncObject)
            {
                if (availableData == 0 && _error != null)
                    throw new IOException("Reading the source stream failed.", _error);

                int readed = count > availableData ? availableData : count;
                Array.Copy(_buffer, 0, buffer, offset, readed);

                // Compacts the buffer. For example, with 10000 bytes available and count 4096,
                // 4096 bytes are returned and the remaining 5904 move to index 0.
                Array.Copy(_buffer, readed, _buffer, 0, availableData - readed);
                availableData -= readed;

                return readed;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (syncObject)
                {
                    // The filler thread exits at its next check of this flag, including while it
                    // is waiting for buffer room.
                    _isDisposed = true;
                    _source.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
