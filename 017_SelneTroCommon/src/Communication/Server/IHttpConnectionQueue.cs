/*
 * Internal queue of incoming request contexts, each paired with its request handler. Items are
 * taken directly or tried within a lifeSpan time limit, and can be removed from possible
 * duplication.
 */
using System;

namespace SelneTro.Common.Communication.Server
{
    internal interface IHttpConnectionQueue : IDisposable
    {
        int Count { get; }
        bool TryTake(out IHttpConnectionQueueItem item, TimeSpan lifeSpan);
        IHttpConnectionQueueItem Take();
        void Add(IHttpListenerRequestContext request, IRequestHandler requestHandler);
        void RemoveFromPossibleDuplication(IHttpConnectionQueueItem item);
    }
}
