/*
 * Queues incoming HTTP requests with their handlers for consumer threads, merging duplicatable
 * requests that arrive while an equal one is still pending. Add wraps each request in a queue
 * item. For duplicatable requests it checks a map keyed by the request under a per-request
 * reference lock, and attaches a repeat to the existing item instead of queueing it again.
 * Consumers get items through Take or TryTake and call RemoveFromPossibleDuplication so that later
 * equal requests start a new item. Dispose completes the queue and disposes every item still
 * waiting.
 */
namespace SelneTro.Common.Communication.Server
{
    using System;
    using System.Collections.Concurrent;
    using System.Threading;

    using SelneTro.ExtendedFramework;
    using SelneTro.ExtendedFramework.Extensions;

    using SelneTro.Logging;

    internal sealed class HttpConnectionQueue : IHttpConnectionQueue
    {
        private readonly IReferenceLock<IHttpListenerRequestContext> _referenceLock;

        private readonly BlockingCollection<IHttpConnectionQueueItem> _requestQueue
            = new BlockingCollection<IHttpConnectionQueueItem>();

        /// <summary>
        /// Keys use the request context's own equality, which decides what counts as a duplicate.
        /// An entry lives from Add until RemoveFromPossibleDuplication, including while its item is
        /// being processed.
        /// </summary>
        private readonly ConcurrentDictionary<IHttpListenerRequestContext, IHttpConnectionQueueItem> _requestMap
            = new ConcurrentDictionary<IHttpListenerRequestContext, IHttpConnectionQueueItem>();

        private readonly IQSLog _systemLog;

        public HttpConnectionQueue(IReferenceLock<IHttpListenerRequestContext> referenceLock,
            IQSLogManager logManager)
        {
            _referenceLock = referenceLock;
            _systemLog = logManager.GetLogger(Facility.Communication, GetType());
        }

        /// <summary>
        /// Adding is completed first so the snapshot taken next is final. Each leftover item then
        /// leaves the map and releases its requests before the collection itself is disposed.
        /// </summary>
        public void Dispose()
        {
            if (_requestQueue != null)
            {
                _requestQueue.CompleteAdding();
                var items = _requestQueue.ToArray();
                foreach (var item in items)
                {
                    RemoveFromPossibleDuplication(item);
                    item.Dispose();
                }
                _requestQueue.Dispose();
            }
        }

        public int Count => _requestQueue.Count;

        /// <summary>
        /// Waits up to lifeSpan for an item and returns false when none arrives in time; Take
        /// blocks without limit.
        /// </summary>
        public bool TryTake(out IHttpConnectionQueueItem item, TimeSpan lifeSpan)
        {
            return _requestQueue.TryTake(out item, lifeSpan);
        }

        public IHttpConnectionQueueItem Take()
        {
            return _requestQueue.Take();
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "HttpConnectionQueueItem are stored in the queue, they need to be disposed after they are processed")]
        public void Add(IHttpListenerRequestContext request, IRequestHandler requestHandler)
        {
            // Non-duplicatable requests skip the map and the lock entirely.
            if (!request.IsDuplicatable)
            {
                var item = new HttpConnectionQueueItem(request, requestHandler);

                if (!_requestQueue.TryAdd(item))
                {
                    _systemLog.Error(
                        Format.AsInvariant($"Failed to add an non item to the request queue {item.Request.RawUrl}"));

                    item.Dispose();
                }
                return;
            }

            _referenceLock.Lock(request, () =>
            {
                IHttpConnectionQueueItem item;
                if (_requestMap.TryGetValue(request, out item))
                {
                    item.AddRequestDuplicate(request);
                    return;
                }

                var newItem = new HttpConnectionQueueItem(request, requestHandler);

                // On failure the new item is disposed. After a queue failure the map entry is also
                // rolled back, so no later request attaches to an item that will never be taken.
                if (!_requestMap.TryAdd(request, newItem))
                {
                    _systemLog.Error(
                        Format.AsInvariant($"Failed to add a duplicatable item to the request map {newItem.Request.RawUrl}"));

                    newItem.Dispose();
                    return;
                }
                if (!_requestQueue.TryAdd(newItem))
                {
                    IHttpConnectionQueueItem removedItem;
                    _requestMap.TryRemove(request, out removedItem);

                    _systemLog.Error(
                        Format.AsInvariant($"Failed to add a duplicatable item to the request queue {newItem.Request.RawUrl}"));

                    newItem.Dispose();
                }
            }, false);
        }

        /// <summary>
        /// Must run once an item's duplicates will no longer be read, otherwise later equal
        /// requests keep attaching to the finished item. Non-duplicatable items were never mapped,
        /// so they are skipped.
        /// </summary>
        public void RemoveFromPossibleDuplication(IHttpConnectionQueueItem item)
        {
            if (!item.Request.IsDuplicatable)
            {
                return;
            }

            _referenceLock.Lock(item.Request, () =>
            {
                IHttpConnectionQueueItem removedItem;
                _requestMap.TryRemove(item.Request, out removedItem);
            }, true);
        }
    }
}
