/*
 * Disposable wrapper around a listener context that exposes the request, response, recording and a
 * settable state. It accepts WebSocket upgrades for a given sub-protocol and registers extra
 * dispose actions.
 */
using System;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpListenerContextWrapper: IDisposable
    {
        ContextState State { get; set; }
        IHttpListenerRequestWrapper Request { get; }
        IHttpListenerResponseWrapper Response { get; }
        IHttpRecording Recording { get; }
        Task<IHttpListenerWebSocketContextWrapper> AcceptWebSocketAsync(string subProtocol);
        void AddDisposeAction(Action action);
    }
}
