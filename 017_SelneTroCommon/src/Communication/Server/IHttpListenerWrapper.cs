/*
 * Disposable wrapper over an HTTP listener with prefixes, start, stop and IsListening. A context
 * can be obtained through GetContext, the task-based GetContextAsync or the
 * BeginGetContext/EndGetContext pair. ListenForNextRequest is an AutoResetEvent, which releases
 * one waiting thread for each Set.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpListenerWrapper : IDisposable
    {
        AutoResetEvent ListenForNextRequest { get; }
        ICollection<string> Prefixes { get; }
        bool IsListening { get; }
        void Stop();
        void Start();
        IHttpListenerContextWrapper GetContext();
        Task<IHttpListenerContextWrapper> GetContextAsync();
        IAsyncResult BeginGetContext(AsyncCallback listenerCallback, IHttpListenerWrapper listener);
        IHttpListenerContextWrapper EndGetContext(IAsyncResult result);
    }
}
