namespace APIConnectorInterfaces.GrpcSupport
{
	/// <summary>
	/// An interface for a mechanism for uploading a single request in chunks (look up chunked-encoding)
	/// This is exposed through the gRPC endpoint as a set of rpc methods related to uploading
	/// </summary>
	public interface IGrpcUploadHandler
	{
		/// <summary>
		/// Returns whether more bytes can be accepted. Complete must be called after the last
		/// chunk.
		/// </summary>
		bool WriteByteRange(byte[] buffer);
		void Complete();
	}
}
