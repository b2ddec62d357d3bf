using System.Net.Http;

namespace APIConnectorInterfaces.HTTP_and_Authorisation
{
	public interface IUploadHandler
	{
		/// <summary>
		/// Initiate comes first, then WriteByteRange for each chunk, then Complete.
		/// </summary>
		void Initiate();

		/// <summary>
		/// Accepts a buffer of up to 250kB and sends it to SelneTro. This method may take a period of time to run 
		/// as the request is rendered and the contents sent in real time.
		/// </summary>
		/// <param name="buffer">The data bytes to populate the request body with.</param>
		/// <exception cref="HttpRequestException"></exception>        
		bool WriteByteRange(byte[] buffer, int bytesReadCount);

		/// <summary>
		/// Indicates to the end point that there will be no more data and the request can complete
		/// </summary>
		void Complete();
	}
}
