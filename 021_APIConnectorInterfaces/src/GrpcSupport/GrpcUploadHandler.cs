using System;
using System.Net.Http;
using APIConnectorInterfaces.HTTP_and_Authorisation;

namespace APIConnectorInterfaces.GrpcSupport
{
	/// <summary>
	/// Implements <see cref="IGrpcUploadHandler"/> so the wrapper executable can handle data uploads.
	/// Constructor is passed the actions that should be called onto the upload handler.
	/// </summary>
	public class GrpcUploadHandler : IGrpcUploadHandler
	{
		private readonly Func<byte[], bool> _writeByteRangeAction;
		private readonly Action _completeAction;

		/// <summary>
		/// Only passes calls through to the two delegates. Retrying and state are handled by
		/// whoever supplies them.
		/// </summary>
		public GrpcUploadHandler(Func<byte[], bool> writeByteRangeAction, Action completeAction)
		{
			_writeByteRangeAction = writeByteRangeAction;
			_completeAction = completeAction;
		}
		
		/// <summary>
		/// Accepts a buffer of up to 250kB and sends it to SelneTro. This method may take a period of time to run 
		/// as the request is rendered and the contents sent in real time.
		/// </summary>
		/// <param name="buffer">The data bytes to populate the request body with.</param>
		/// <returns>A bool indicating whether it is ready to accept more bytes or not.</returns>
		/// <exception cref="HttpRequestException"></exception>        
		public bool WriteByteRange(byte[] buffer)
		{
			// The return value tells the caller whether more data may be written.
			return _writeByteRangeAction.Invoke(buffer);
		}

		/// <summary>
		/// Indicates to the end point that there will be no more data and the request can complete
		/// </summary>
		public void Complete()
		{
			// Should be called once, after the last WriteByteRange.
			_completeAction.Invoke();
        }
	}
}
