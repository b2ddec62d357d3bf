/*
 * Wraps a TCP client behind an interface. Connecting follows the BeginConnect/EndConnect
 * asynchronous pattern, where the IAsyncResult from BeginConnect goes to EndConnect. GetStream and
 * the endpoint properties expose the connection.
 */
using System;
using System.IO;
using System.Net;

namespace SelneTro.Common.Communication.Tcp
{
	public interface ITcpClientWrapper
	{
		EndPoint LocalEndPoint { get; }
		EndPoint RemoteEndPoint { get; }

		Uri RemoteUri { get; }

		void Close();

		IAsyncResult BeginConnect(string host, int port, AsyncCallback asyncCallback, object state);

		void EndConnect(IAsyncResult result);

		Stream GetStream();
	}
}
