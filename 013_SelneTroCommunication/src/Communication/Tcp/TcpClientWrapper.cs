/*
 * Wraps a `TcpClient` behind `ITcpClientWrapper`, disabling Nagle's algorithm and passing connect
 * and stream calls straight through. `Close`, `Dispose` and the finalizer all go through
 * `Dispose(bool)`. That method raises `WasDisposed`, and only on explicit disposal closes the
 * stream and the client and drops the reference.
 */
using System;
using SelneTro.ExtendedFramework;
using SelneTro.ExtendedFramework.Extensions;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;

namespace SelneTro.Communication.Communication.Tcp
{
    public class TcpClientWrapper : IDisposable, ITcpClientWrapper
    {
        /// <summary>
        /// Raised at the start of `Dispose(bool)`, on both the explicit and the finalizer path.
        /// </summary>
        protected event EventHandler WasDisposed;

        private readonly DisposeLock _disposeLock;

        private TcpClient _client;
        
        public TcpClientWrapper(TcpClient client)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            _client = client;
            // NoDelay sends small writes immediately instead of batching them.
            _client.NoDelay = true;
            _disposeLock = new DisposeLock();
        }

        ~TcpClientWrapper()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public EndPoint LocalEndPoint { get { return _client.Client.LocalEndPoint; } }

        public EndPoint RemoteEndPoint
        {
            get { return _client.Client.RemoteEndPoint; }
        }

        public Uri RemoteUri
        {
            get { return new Uri("http://" + RemoteEndPoint); }
        }

        #region ITcpClientWrapper implementation

        public IAsyncResult BeginConnect(string host, int port, AsyncCallback asyncCallback, object state)
        {
            return _client.BeginConnect(host, port, asyncCallback, state);
        }

        public void EndConnect(IAsyncResult result)
        {
            _client.EndConnect(result);
        }

        public Stream GetStream()
        {
            return _client.GetStream();
        }

        public void Close()
        {
            Dispose();
        }

        #endregion

        private void Dispose(bool disposing)
        {
            if (_disposeLock.Disposed)
            {
                return;
            }

            WasDisposed.SafeInvoke(this, new EventArgs());

            // The finalizer path skips this block, so managed objects are touched only on explicit
            // disposal.
            if (disposing)
            {
                try
                {
                    if (_client != null)
                    {
                        try
                        {
                            if (_client.Connected)
                            {
                                // Errors while closing the stream are swallowed so that
                                // `_client.Close()` still runs. The `finally` nulls `_client` even
                                // when closing fails.
                                _client.GetStream().Close();
                            }
                        }
                        catch
                        {
                        }
                        _client.Close();
                    }
                }
                catch
                {
                }
                finally
                {
                    _client = null;
                }
            }
        }
    }
}
