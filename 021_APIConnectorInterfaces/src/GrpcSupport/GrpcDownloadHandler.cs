using System;
using System.IO;
using System.Threading;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.RawResponse;

namespace APIConnectorInterfaces.GrpcSupport
{
	/// <summary>
	/// Wrapper around the stream of a download request
	/// </summary>
	public class GrpcDownloadHandler : IGrpcDownloadHandler
	{
		private readonly IStreamResponse _streamResponse;
		private readonly IQwcLogger _logger;

		private Stream _stream;

		/// <summary>
		/// Six attempts, with waits of 1, 2, 4, 8 and 16 seconds between them.
		/// </summary>
		private static readonly int MaxAttempts = 6;

		private static readonly int InitialRetryDelay = 1000;

		/// <summary>
		/// These counters are reset per call and also held per handler. _bytesReadTotal is the
		/// resume offset used when the stream is reopened.
		/// </summary>
		private int _readByteRangeCalls = 0;
		private int _readWithRetriesCalls = 0;
		private long _bytesReadTotal = 0;


		public GrpcDownloadHandler(IStreamResponse streamResponse, IQwcLogger logger)
		{
			_streamResponse = streamResponse;
			_stream = _streamResponse.GetStream();
			_logger = logger;
		}


		/// <summary>
		/// This always reads exactly <paramref name="bufferSize"/> bytes unless it reaches the end of the file.
		/// There is no guarantee that <paramref name="buffer"/> will have enough space to return this number of bytes.
		/// The stream will be retried with exponential backoff if an exception is thrown when reading.
		/// </summary>
		/// <param name="buffer">The buffer</param>
		/// <param name="startPosition">Should always be 0</param>
		/// <param name="bufferSize">The maximum number of bytes it is allowed to write to <paramref name="buffer"/>. This must be less than or equal to the size of <paramref name="buffer"/></param>
		/// <param name="bytesWritten">The actual number of bytes written into <paramref name="buffer"/>, up to <paramref name="bufferSize"/>.</param>
		public void ReadByteRange(byte[] buffer, int startPosition, int bufferSize, out int bytesWritten)
		{
			_readByteRangeCalls++;
			_readWithRetriesCalls = 0;

			var bytesReadInThisCall = 0;
			var bytesLeftToRead = bufferSize;
			int newBytesRead;

			// Loops until bufferSize bytes have been read or a read returns 0, which means end of
			// stream. bytesWritten is the total read in this call.
			do
			{
				newBytesRead = ReadWithRetries(
					buffer,
					bytesReadInThisCall,
					bytesLeftToRead
					);
				
				_bytesReadTotal += newBytesRead;

				bytesReadInThisCall += newBytesRead;
				bytesLeftToRead -= newBytesRead;
				bytesWritten = bytesReadInThisCall;

			} while (newBytesRead != 0 && bytesLeftToRead > 0);
			
    
		}

		private int ReadWithRetries(byte[] buffer, int bytesReadInThisCall, int bytesLeftToRead)
		{
			_readWithRetriesCalls++;

			var attempt = 1;
			var retryDelay = InitialRetryDelay;
			int newBytesRead;

			while (true)
			{
				try
				{
					// Reading at offset bytesReadInThisCall appends to what earlier iterations
					// wrote into the buffer.
					newBytesRead = _stream.Read(buffer, bytesReadInThisCall, bytesLeftToRead);
					break;
				} catch (Exception e)
				{
					var additionalInfo = new AdditionalInfo()
						.Add("attempt", attempt)
						.Add("maxAttempts", MaxAttempts);

					// On the last attempt the response is disposed and the original exception is
					// rethrown.
					if (attempt == MaxAttempts)
					{
						var error = $"Failed on attempt {attempt} to read stream. {e.Message}";
						_logger.Error(this, e, error, additionalInfo);
						
						CleanUp();
						throw;
					}

					var warning = $"Failed on attempt {attempt} to read stream. Will try again. {e.Message}";
					_logger.Info(this, warning, additionalInfo);

					try
					{
						// If nothing has been read yet the stream is reopened from the start.
						// Otherwise it resumes at _bytesReadTotal so that bytes are not delivered
						// twice.
						_stream = _bytesReadTotal == 0
						? _streamResponse.GetStream()
						: _streamResponse.GetStreamRange(_bytesReadTotal);
					} catch (StreamRangeException)
					{
						// If the range cannot be reopened, the read is reported as 0 bytes, which
						// the caller treats as end of stream.
						newBytesRead = 0;
						break;
					}
				}

				Thread.Sleep(retryDelay);

				attempt++;
				// Backoff doubles after each failed attempt: 1000, 2000, 4000 and so on.
				retryDelay *= 2;
			}

			return newBytesRead;
		}
		
		private void CleanUp()
		{
			_streamResponse.Dispose();
		}

		public void Dispose()
		{
			_streamResponse.Dispose();
		}
	}
}
