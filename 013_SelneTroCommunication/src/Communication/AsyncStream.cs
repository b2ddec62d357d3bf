/*
 * Wraps a Stream with callback-based reads and writes over an internal read-ahead buffer. Each
 * read method (Read, ReadAll, ReadWhile, TransferTo) takes bytes from that buffer first and calls
 * FillBuffer only when it runs dry, so they share _buffer, _bufferUsage and _position and must not
 * overlap on one instance. FillBuffer reads synchronously when a NetworkStream already has data
 * and otherwise uses BeginRead, so completion callbacks can run on another thread. Each entry
 * point wraps its work in onError.TryCatch. The buffer grows with the requested length but is
 * capped by a threshold derived from available physical memory.
 */
using SelneTro.Communication.Log;
using System;
using SelneTro.ExtendedFramework.Extensions;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;

namespace SelneTro.Communication.Communication
{
	public class AsyncStream : IAsyncStream
	{
			private readonly int _memoryThreshold;
		private readonly Stream _stream;
		private readonly Uri _remoteUri;
		private readonly Func<bool> _dataAvailable;
		/// <summary>
		/// Read-ahead buffer, allocated on the first FillBuffer and only ever replaced by a larger
		/// one.
		/// </summary>
		private byte[] _buffer;
		/// <summary>
		/// Number of valid bytes from the last fill; 0 after a fill means the stream has ended.
		/// </summary>
		private int _bufferUsage;
		/// <summary>
		/// Index of the next unread byte; the bytes from _position up to _bufferUsage are still
		/// unread.
		/// </summary>
		private int _position;
		private const int INITIAL_BUFFER_SIZE = 2048;

		public AsyncStream(
		  IEnvironmentWrapper environment,
			Stream stream,
			Uri remoteUri,
			EndPoint localEndPoint = null,
			EndPoint remoteEndPoint = null)
		{
			if (environment == null) throw new ArgumentNullException("environment");
			if (stream == null) throw new ArgumentNullException("stream");
			if (remoteUri == null) throw new ArgumentNullException("remoteUri");

			_stream = stream;
			_remoteUri = remoteUri;

			LocalEndPoint = localEndPoint;
			RemoteEndPoint = remoteEndPoint;

			// The threshold is a thousandth of the starting available physical memory, clamped to
			// int range and never below 2048; e.g. 8,000,000,000 gives 8,000,000.
			_memoryThreshold = Math.Max(INITIAL_BUFFER_SIZE, (int)Math.Min(environment.StartingAvailablePhysicalMemory / 1000, int.MaxValue));

			var networkStream = stream as NetworkStream;
			if (networkStream != null)
			{
				// Only a NetworkStream can say whether bytes are waiting; for any other stream
				// this stays false, so FillBuffer always goes through BeginRead.
				_dataAvailable = () => networkStream.CanRead && networkStream.DataAvailable;
			}
			else
				_dataAvailable = () => false;
		}

		/// <summary>
		/// Unsafe copy ctor. No deep copy or new streams opened. Only underlying pointer is passed to new ASync stream.
		/// </summary>
		protected AsyncStream(IEnvironmentWrapper environment, AsyncStream asyncStream) :
			this(environment, asyncStream._stream, asyncStream._remoteUri)
		{
		}

		public int ReadTimeout
		{
			get
			{
				// Reports -1 (no timeout) once closed or when the stream cannot time out; the
				// setter ignores values in those cases.
				return !Closed && _stream.CanTimeout ? _stream.ReadTimeout : -1;
			}
			set
			{
				if (!Closed && _stream.CanTimeout)
				{
					_stream.ReadTimeout = value;
				}
			}
		}

		public Uri RemoteUri { get { return _remoteUri; } }

		/// <summary>
		/// Delivers up to count bytes, possibly fewer: what is unread in the buffer plus at most
		/// one refill, and a total of 0 means the stream ended with nothing buffered. E.g. 10 bytes
		/// unread and count 30: copy 10, refill, and if 50 bytes arrive, copy 20 and report 30.
		/// </summary>
		private void Read(byte[] buffer, int offset, int count, Action<int> onComplete, Action<Exception> onError)
		{
			onError.TryCatch(
				() =>
				{
					var availableBufferLength = _bufferUsage - _position;

					if (availableBufferLength >= count)
					{
						Array.Copy(_buffer, _position, buffer, offset, count);
						_position += count;
						onComplete(count);
						return;
					}

					if (availableBufferLength > 0)
					{
						Array.Copy(_buffer, _position, buffer, offset, availableBufferLength);
						offset += availableBufferLength;
						count -= availableBufferLength;
					}

					// The refill overwrites _buffer from index 0, which works only because the
					// leftover bytes were already copied out above.
					FillBuffer(count, () =>
					{
						// End of stream: report only the leftover bytes copied before the refill,
						// possibly 0.
						if (_bufferUsage == 0)
						{
							onComplete(availableBufferLength);
							return;
						}

						if (_bufferUsage >= count)
						{
							Array.Copy(_buffer, _position, buffer, offset, count);
							_position += count;
							onComplete(availableBufferLength + count);
						}
						else
						{
							// Fewer bytes arrived than still needed: hand over all of them and
							// mark the buffer as consumed.
							Array.Copy(_buffer, _position, buffer, offset, _bufferUsage);
							_position = _bufferUsage;
							onComplete(availableBufferLength + _bufferUsage);
						}
					}, onError);
				});
		}

		public virtual void Write(byte[] buffer, int offset, int length, Action onComplete, Action<Exception> onError)
		{
			onError.TryCatch(() =>
			{
				// WriteAsync rather than BeginWrite: Mono's SslStream has no BeginWrite of its own, and
				// the base one waits for the pending BeginRead to finish.
				_stream.WriteAsync(
					buffer,
					offset,
					length).ContinueWith(
					result =>
					{
						onError.TryCatch(
							() =>
							{
								if (_stream.CanWrite)
								{
									// Observing the task lets a faulted write reach onError; this
									// is skipped once the stream can no longer write.
									result.GetAwaiter().GetResult();
								}
								onComplete();
							});
					});
			});
		}

		/// <summary>
		/// Allocates a count-byte array and calls the buffered Read again and again until it is
		/// full, because one Read may return fewer bytes. A zero-length read before then throws
		/// IOException.
		/// </summary>
		public void Read(int count, Action<Byte[]> onComplete, Action<Exception> onError)
		{
			onError.TryCatch(() =>
			{
				var buffer = new byte[count];
				if (count == 0)
				{
					onComplete(buffer);
					return;
				}

				var offset = 0;

				// Declared before it is assigned so the lambda can call itself for the next chunk.
				Action readAction = null;
				readAction = () => Read(
					buffer,
					offset,
					count,
					readCount =>
					{
						if (readCount == 0)
						{
							throw new IOException("Stream was closed before all bytes could be read");
						}

						offset += readCount;
						count -= readCount;

						if (count == 0)
						{
							onComplete(buffer);
						}
						else
						{
							readAction();
						}
					}, onError);

				readAction();
			});
		}

		/// <summary>
		/// Fills count bytes from offset on by calling Read and recursing with the advanced offset
		/// and reduced count until count is 0.
		/// </summary>
		public void ReadAll(byte[] buffer, int offset, int count, Action onComplete, Action<Exception> onError)
		{
			onError.TryCatch(() =>
			{
				if (count == 0)
				{
					onComplete();
					return;
				}

				Read(
					buffer,
					offset,
					count,
					readCount =>
					{
						offset += readCount;
						count -= readCount;

						// offset is 0 here only when the caller started at 0 and nothing was read;
						// on a closed stream that is reported as a closed WebSocket instead of a
						// short read.
						if (Closed && offset == 0)
						{
							onError(new GeneralCommunicationException(CommunicationErrorType.WebSocketClosed));
						}
						else if (readCount == 0)
						{
							onError(new IOException("Stream was ended before all bytes could be read"));
						}
						else
						{
							ReadAll(buffer, offset, count, onComplete, onError);
						}
					}, onError);
			});
		}

		/// <summary>
		/// A second call returns without touching the stream.
		/// </summary>
		public void Close()
		{
			if (Closed)
			{
				return;
			}

			Closed = true;
			_stream.Close();
		}

		public bool Closed { get; private set; }

		public void Flush()
		{
			_stream.Flush();
		}

		/// <summary>
		/// Copies exactly count bytes to destination in chunks through one buffer sized by
		/// GetAppropriateBufferLength(count). Each chunk is read and then written, and the next
		/// read starts only after the write completes, so the shared buffer is not refilled while
		/// it is being written.
		/// </summary>
		public void TransferTo(
			IAsyncStream destination,
			long count,
			Action onComplete,
			Action<Exception> onError,
			Action<long> onProgress = null)
		{
			onError.TryCatch(
				() =>
				{
					if (count == 0)
					{
						onComplete();
						return;
					}

					var buffer = new byte[GetAppropriateBufferLength(count)];

					var remaining = count;

					// The one-element array lets the lambda refer to itself.
					Action[] readWriteAction = { null };
					readWriteAction[0] = () =>
					{
						Read(
							buffer,
							0,
							(int)Math.Min(remaining, buffer.Length),
							readCount =>
							{
								if (readCount == 0)
								{
									throw new IOException("Stream was closed before all bytes could be transferred");
								}

								destination.Write(
									buffer,
									0,
									readCount,
									() =>
									{
										remaining -= readCount;
										if (remaining == 0)
										{
											onComplete();
											return;
										}

										// Reports the total copied so far and is skipped after the
										// last chunk; e.g. with a 2048-byte buffer and count 5000,
										// full reads report 2048 and then 4096.
										if (onProgress != null)
										{
											onProgress(count - remaining);
										}

										readWriteAction[0]();
									},
									onError);
							},
							onError);
					};

					readWriteAction[0]();
				});
		}

		/// <summary>
		/// Consumes bytes while predicate returns true; the first byte for which it returns false
		/// is consumed too, and then onComplete runs. Reaching the end of the stream also
		/// completes, with no error.
		/// </summary>
		public void ReadWhile(Func<byte, bool> predicate, Action onComplete, Action<Exception> onError)
		{
			onError.TryCatch(() =>
			{
				Action[] readLoop = { null };
				readLoop[0] = () =>
				{
					while (_position < _bufferUsage)
					{
						if (!predicate(_buffer[_position]))
						{
							_position++;
							onComplete();
							return;
						}

						_position++;
					}

					// An estimate of 0 keeps the buffer at its current size.
					FillBuffer(0, () =>
					{
						if (_bufferUsage == 0)
						{
							onComplete();
							return;
						}

						readLoop[0]();
					}, onError);
				};

				readLoop[0]();
			});
		}

		public EndPoint LocalEndPoint { get; private set; }

		public EndPoint RemoteEndPoint { get; private set; }

		/// <summary>
		/// Replaces the buffer contents with the next read from the stream and resets _position,
		/// first growing _buffer if the estimate needs more room, up to the threshold.
		/// </summary>
		private void FillBuffer(int estimatedContentLength, Action onComplete, Action<Exception> onError)
		{
			onError.TryCatch(() =>
			{
				var requiredBufferLength = GetAppropriateBufferLength(estimatedContentLength);
				if (_buffer == null || requiredBufferLength > _buffer.Length)
				{
					_buffer = new byte[requiredBufferLength];
				}

				if (_dataAvailable())
				{
					// Data is already waiting, so the read is done synchronously; a stream that
					// cannot read counts as ended.
					_bufferUsage = _stream.CanRead ? _stream.Read(_buffer, 0, _buffer.Length) : 0;
					_position = 0;
					onComplete();
				}
				else if (!Closed)
				{
					_stream.BeginRead(
						_buffer,
						0,
						_buffer.Length,
						result => onError.TryCatch(() =>
						{
							_bufferUsage = _stream.CanRead ? _stream.EndRead(result) : 0;
							_position = 0;
							onComplete();
						}),
						_stream);
				}
			});
		}

		/// <summary>
		/// The way the memory threshold is calculated, that it's protected
		/// by wide margins from a "too early" growth to large.
		/// </summary>
		private int GetAppropriateBufferLength(long estimatedContentLength)
		{
			// E.g. an estimate of 100 gives 2048, and an estimate of 10,000,000 with an 8,000,000
			// threshold gives 8,000,000.
			return (int)Math.Min(_memoryThreshold, Math.Max(INITIAL_BUFFER_SIZE, estimatedContentLength));
		}
	}
}
