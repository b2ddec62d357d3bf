/*
 * Holds one queued request, its handler, and any equal requests the queue merged into it.
 * Disposing the item disposes the main request and every duplicate, so all of them are released
 * together when processing ends.
 */
namespace SelneTro.Common.Communication.Server
{
    using System.Collections.Generic;
    using System.Linq;

    internal sealed class HttpConnectionQueueItem : IHttpConnectionQueueItem
    {
        private readonly List<IHttpListenerRequestContext> _requestDuplicates;

        public HttpConnectionQueueItem(IHttpListenerRequestContext request, IRequestHandler requestHandler)
        {
            _requestDuplicates = new List<IHttpListenerRequestContext>();
            RequestHandler = requestHandler;
            Request = request;
        }

        public IRequestHandler RequestHandler { get; }

        public IHttpListenerRequestContext Request { get; set; }

        /// <summary>
        /// Returns a copy, so later additions do not change an array already handed out.
        /// </summary>
        public IHttpListenerRequestContext[] RequestDuplicates => _requestDuplicates.ToArray();

        public int NoOfRequestDuplicates => _requestDuplicates.Count;

        public void AddRequestDuplicate(IHttpListenerRequestContext request)
        {
            _requestDuplicates.Add(request);
        }

        public void Dispose()
        {
            Request?.Dispose();

            foreach (var duplicatedRequest in _requestDuplicates)
            {
                duplicatedRequest?.Dispose();
            }
        }
    }
}
