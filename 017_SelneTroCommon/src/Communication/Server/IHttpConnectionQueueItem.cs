/*
 * Queued entry holding a request context and its request handler, plus duplicate request contexts
 * that can be added and counted.
 */
using System;

namespace SelneTro.Common.Communication.Server
{
    internal interface IHttpConnectionQueueItem: IDisposable
    {
        IHttpListenerRequestContext Request { get; }
        IHttpListenerRequestContext[] RequestDuplicates { get; }
        int NoOfRequestDuplicates { get; }
        void AddRequestDuplicate(IHttpListenerRequestContext request);
        IRequestHandler RequestHandler { get; }
    }
}
