using System;

namespace APIConnectorInterfaces.GrpcSupport
{
	/// <summary>
	/// Abstraction around the raw byte stream from a request
	/// </summary>
	public interface IGrpcDownloadHandler : IDisposable
	{
		/// <summary>
		/// Must fill the buffer fully unless the stream ends. A bytesWritten smaller than
		/// bufferSize means the end was reached.
		/// </summary>
		void ReadByteRange(byte[] buffer, int startPosition, int bufferSize, out int bytesWritten);
	}
}
