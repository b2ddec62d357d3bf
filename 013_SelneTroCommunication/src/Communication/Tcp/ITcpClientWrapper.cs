/*
 * Wraps a TCP client: connects with the Begin/End async pattern, exposes the local and remote
 * endpoints and the Uri, and hands out its stream.
 */
namespace SelneTro.Communication.Communication.Tcp
{
    using System;
    using System.IO;
    using System.Net;

    public interface ITcpClientWrapper
    {
        EndPoint LocalEndPoint { get; }

        EndPoint RemoteEndPoint { get; }

        Uri RemoteUri { get; }

        void Close();

        /// <summary>
        /// Pass the returned IAsyncResult to EndConnect to finish the connect.
        /// </summary>
        IAsyncResult BeginConnect(string host, int port, AsyncCallback asyncCallback, object state);

        void EndConnect(IAsyncResult result);

        Stream GetStream();
    }
}
