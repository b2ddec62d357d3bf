using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// HttpListener behind IHttpListenerWrapper; each context comes wrapped.
    /// </summary>
    public class HttpListenerWrapper : IHttpListenerWrapper
    {
        private readonly HttpListener _listener = new HttpListener();

        /// <summary>
        /// Starts unsignaled, and each Set releases exactly one waiter.
        /// </summary>
        public AutoResetEvent ListenForNextRequest { get; } = new AutoResetEvent(false);

        public ICollection<string> Prefixes => _listener.Prefixes;

        public bool IsListening => _listener.IsListening;

        public void Start() => _listener.Start();

        public void Stop() => _listener.Stop();

        /// <summary>
        /// Blocks until a request arrives, and each context is wrapped anew.
        /// </summary>
        public IHttpListenerContextWrapper GetContext() => new HttpListenerContextWrapper(_listener.GetContext());

        public async Task<IHttpListenerContextWrapper> GetContextAsync() => new HttpListenerContextWrapper(await _listener.GetContextAsync());

        /// <summary>
        /// The wrapper goes as state, so the callback finds it in AsyncState.
        /// </summary>
        public IAsyncResult BeginGetContext(AsyncCallback listenerCallback, IHttpListenerWrapper listener) => _listener.BeginGetContext(listenerCallback, listener);

        public IHttpListenerContextWrapper EndGetContext(IAsyncResult result) => new HttpListenerContextWrapper(_listener.EndGetContext(result));

        public void Dispose()
        {
            ((IDisposable)_listener).Dispose();
            ListenForNextRequest.Dispose();
        }
    }
}
