using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    /// <summary>
    /// One HttpListener request and its response, with the recording of both.
    /// </summary>
    public class HttpListenerContextWrapper : IHttpListenerContextWrapper
    {
        private readonly HttpListenerContext _context;
        private readonly List<Action> _disposeActions = new List<Action>();

        public HttpListenerContextWrapper(HttpListenerContext context)
        {
            _context = context;
            // The request receives this wrapper as its context before Response is assigned, so it
            // must only store it here.
            Request = new HttpListenerRequestWrapper(context.Request, this);
            Response = new HttpListenerResponseWrapper(context.Response);
            // Built after Request, which it takes.
            Recording = new HttpRecording(Request);
        }

        public ContextState State { get; set; }

        public IHttpListenerRequestWrapper Request { get; }

        public IHttpListenerResponseWrapper Response { get; }

        public IHttpRecording Recording { get; }

        public async Task<IHttpListenerWebSocketContextWrapper> AcceptWebSocketAsync(string subProtocol)
        {
            return new HttpListenerWebSocketContextWrapper(await _context.AcceptWebSocketAsync(subProtocol));
        }

        public void AddDisposeAction(Action action)
        {
            _disposeActions.Add(action);
        }

        public void Dispose()
        {
            // Dispose actions run first, in the order they were added, while the response is still
            // open. One that throws skips the rest and the Close.
            _disposeActions.ForEach(action => action());
            Response.Dispose();
        }
    }
}
