/*
 * Turns an already connected TCP client wrapper into an AsyncStream, for either the client or the
 * server side. The SslConnection value sets the SSL mode, and the result or error comes back
 * through callbacks rather than a return value.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace SelneTro.Common.Communication.Tcp
{
	public interface IStreamFactory
	{
		void NegotiateAsClient(ITcpClientWrapper tcpClient, Uri remoteUri, Security.SslConnection sslConnection, Action<AsyncStream> onComplete, Action<Exception> onError);
		void NegotiateAsServer(ITcpClientWrapper tcpClient, X509Certificate2 sslCert, Security.SslConnection sslConnection, Action<AsyncStream> onComplete, Action<Exception> onError);
	}
}
