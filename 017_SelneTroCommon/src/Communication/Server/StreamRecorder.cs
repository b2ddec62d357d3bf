/*
 * StreamRecorder passes every stream operation on to an inner stream. Once a StreamRecording
 * buffer is activated, it also mirrors writes, seeks, length changes and position changes into
 * that buffer, so the bytes sent can be replayed later. CopyFrom replays another recorder's buffer
 * into this stream from its start. StreamRecording is simply a MemoryStream type that serves as
 * that buffer.
 */
using System;
using System.IO;

namespace SelneTro.Common.Communication.Server
{
    public class StreamRecording : MemoryStream
    {
        public StreamRecording() : base()
        {
        }
    }

    internal class StreamRecorder : Stream
    {
        private readonly Stream _stream;
        private StreamRecording _streamRecording = null;

        public StreamRecorder(Stream stream)
        {
            _stream = stream;
        }

        /// <summary>
        /// Only one activation is allowed for each recorder, and a second one throws even with the
        /// same buffer. Bytes written before activation are not captured.
        /// </summary>
        public void ActivateRecording(StreamRecording streamRecording)
        {
            if (_streamRecording != null)
            {
                throw new Exception("There is already a stream recording activated");
            }
            _streamRecording = streamRecording;
        }


        public bool IsRecording => _streamRecording != null;

        public override void Flush()
        {
            _stream.Flush();
        }

        public override void Close()
        {
            _stream.Close();
            base.Close();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            var ret = _stream.Seek(offset, origin);
            _streamRecording?.Seek(offset, origin);
            return ret;
        }

        public override void SetLength(long value)
        {
            _stream.SetLength(value);
            _streamRecording?.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var ret = _stream.Read(buffer, offset, count);
            _streamRecording?.Read(buffer, offset, count);
            return ret;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            _stream.Write(buffer, offset, count);
            _streamRecording?.Write(buffer, offset, count);
        }

        public override bool CanRead => _stream.CanRead;

        public override bool CanSeek => _stream.CanSeek;

        public override bool CanWrite => _stream.CanWrite;

        /// <summary>
        /// Length and reads of Position come from the inner stream only, never from the buffer.
        /// </summary>
        public override long Length => _stream.Length;

        public override long Position {
            get
            {
                return _stream.Position;
            }
            set
            {
                _stream.Position = value;
                if (_streamRecording != null)
                    _streamRecording.Position = value;
            }
        }

        /// <summary>
        /// The copy goes through this.Write, so a recording target captures the copied bytes too.
        /// Example: a source buffer holding 120 bytes at position 120 is rewound to 0, copied in
        /// full, then set back to 120 so that later source writes still append.
        /// </summary>
        public void CopyFrom(StreamRecorder sourceStreamRecorder)
        {
            if (!sourceStreamRecorder.IsRecording)
                throw new Exception("Attempting to copy stream from non-recording source.");
            var originalPos = sourceStreamRecorder._streamRecording.Position;
            sourceStreamRecorder._streamRecording.Position = 0;
            sourceStreamRecorder._streamRecording.CopyTo(this);
            sourceStreamRecorder._streamRecording.Position = originalPos;
        }
    }
}
