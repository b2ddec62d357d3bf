using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security;
using System.Xml;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SFDC.SOAPService;
using Garvovex.Connectors.SFDC.Utilities;

[assembly: CLSCompliant(false)]

namespace Garvovex.Connectors.SFDC.SOAPService
{
	public class SfdcServerException : System.Exception
	{
        public SfdcServerException(string message) : base(message)
        {
        }
	}

	/// <summary>
	/// Wraps a web response and decompresses a gzip body; the decompressed text is also kept in
	/// Content.
	/// </summary>
	internal class UnzippedHttpWebResponse : WebResponse
    {
		public string Content { get; private set; }

		public override long ContentLength
		{
			get
			{
				return _response.ContentLength;
			}
		}

		public override WebHeaderCollection Headers
		{
			get
			{
				return _response.Headers;
			}
		}

		public override string ContentType
		{
			get
			{
				return _response.ContentType;
			}
		}

		public override Uri ResponseUri
		{
			get
			{
				return _response.ResponseUri;
			}
		}

		// Returns a response stream that decompress GZIP data from a response stream.
		public override Stream GetResponseStream()
		{
			// Wrapped so the bytes read by the header check can be replayed to the gzip decoder.
			var contentStream = new RewindReadStream(_response.GetResponseStream());
			// Is the response zipped?
			if (!IsGZipStream(contentStream))
				// No, things are normal so just pass content stream.
				return contentStream;

			// Read the unzipped source stream.
			var buffer = new byte[1024];
			int bytes;
			var ms = new MemoryStream();
			// The whole body is decompressed into memory before anything is returned.
			using (var gzipStream = new GZipStream(contentStream, CompressionMode.Decompress))
			{
				do
				{
					bytes = gzipStream.Read(buffer, 0, 1024);
					ms.Write(buffer, 0, bytes);
				} while (bytes > 0);
			}
			//cleanup
			contentStream.Close();
			// The underlying response is closed here, so only the in-memory copy is available
			// afterwards.
			_response.Close();

			using (var decompressedContentStream = new StreamReader(ms, System.Text.Encoding.UTF8, true, 1024, true))
			{
				ms.Seek(0, SeekOrigin.Begin);
				Content = decompressedContentStream.ReadToEnd();
				ms.Seek(0, SeekOrigin.Begin);
			}

			return ms;
		}

		private bool IsGZipStream(RewindReadStream contentStream)
		{
			//If the response stream starts with the ID1 and ID2 header bytes, it
			//must be a gzip stream.  This is defined in
			//RFC 1952, Section 2.3.1.    [http://tools.ietf.org/html/rfc1952]
			//ID1 and ID2 are fixed and must have the values 31 and 139.

			var pattern = new byte[2];
			// Reads two bytes. A shorter read leaves zeros in the pattern, which fail the check.
			contentStream.Read(pattern, 0, 2);
			// Position the stream back to zero.
			contentStream.StartSecondLoop();

			// 31 and 139 are the gzip ID1 and ID2 bytes.
			return pattern[0] == 31 && pattern[1] == 139;
		}

        internal UnzippedHttpWebResponse()
        {
            Content = "";
        }

	    private string GetSalesforceErrorMessage(WebException wex)
	    {
	        var xmlErr = new XmlDocument {XmlResolver = null};

	        using (var sr = new StreamReader(wex.Response.GetResponseStream()))
	        {
	            using (var textReader = Utilities.Utilities.SetupXmlReader(sr))
	            {
	                xmlErr.Load(textReader);
	            }
	        }

	        // The fault text is taken from the first faultstring element anywhere in the response.
	        var node = xmlErr.SelectSingleNode("//faultstring");
	        if (node != null && !string.IsNullOrWhiteSpace(node.InnerText))
	        {
	            return node.InnerText;
	        }
	        // Signals that there is no usable fault text, so the caller rethrows the original web
	        // error.
	        throw new OperationCanceledException();
	    }

        //constructor - pass it the request and get this special wrapper object back		
		internal UnzippedHttpWebResponse(WebRequest request)
		{
            try
            {
                // Only a WebException is translated into a server error; any other error
                // propagates unchanged.
                _response = (HttpWebResponse) request.GetResponse();
		}
            catch (WebException wex)
            {
                string msg;
                try
                {
                     msg = GetSalesforceErrorMessage(wex);
		    }
                catch
                {
                    // If the error body cannot be read or parsed, the original web exception is
                    // thrown instead.
                    throw wex;
                }

                throw new SfdcServerException(msg);
            }
		}

		private readonly HttpWebResponse _response;

	}//class UnzippedHttpWebResponse
}
