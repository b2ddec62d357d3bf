/*
 * Adapter that presents a content node request as a content request. Every member apart from the
 * wrapped request reads and writes straight through to it, so the wrapper keeps no state of its
 * own. Setting Filter, Priority or the timeouts here changes the node request itself, and anyone
 * else holding that request sees the change.
 */
using System;
using Garvovex.Printing.Filters;

namespace Garvovex.Printing.Sense.Core
{
    public class ContentRequest : IContentRequest
    {
        /// <summary>
        /// The node request must be non-null, because every forwarded member dereferences it on
        /// access.
        /// </summary>
        public ContentRequest(IContentNodeRequest contentNodeRequest)
        {
            ContentNodeRequest = contentNodeRequest;
        }

        /// <summary>
        /// The protected setter lets a subclass swap the wrapped request, which retargets all
        /// forwarded members at once.
        /// </summary>
        public IContentNodeRequest ContentNodeRequest { get; protected set; }

        // 027's request members are the wrapped node request's.
        public Guid RequestId => ContentNodeRequest.RequestId;
        public ContentReqestMetadata ResponseMetadata { get => ContentNodeRequest.ResponseMetadata; set => ContentNodeRequest.ResponseMetadata = value; }
        public Guid ConnectionId => ContentNodeRequest.ConnectionId;
        public string ConnectionString => ContentNodeRequest.ConnectionString;
        public string StatsCorrelationId => ContentNodeRequest.StatsCorrelationId;
        public FilterSequence Filter { get => ContentNodeRequest.Filter; set => ContentNodeRequest.Filter = value; }
        public int Priority { get => ContentNodeRequest.Priority; set => ContentNodeRequest.Priority = value; }
        public TimeSpan MaxRequestDuration { get => ContentNodeRequest.MaxRequestDuration; set => ContentNodeRequest.MaxRequestDuration = value; }
        public DateTime? AbsoluteTimeout { get => ContentNodeRequest.AbsoluteTimeout; set => ContentNodeRequest.AbsoluteTimeout = value; }
        public bool CanTriggerMoreRequests { get => ContentNodeRequest.CanTriggerMoreRequests; set => ContentNodeRequest.CanTriggerMoreRequests = value; }
        public DateTime? LastDocumentReloadTimestamp { get => ContentNodeRequest.LastDocumentReloadTimestamp; set => ContentNodeRequest.LastDocumentReloadTimestamp = value; }
        public DateTime? LastMetadataReloadTimestamp { get => ContentNodeRequest.LastMetadataReloadTimestamp; set => ContentNodeRequest.LastMetadataReloadTimestamp = value; }
        public Guid ExecutionId { get => ContentNodeRequest.ExecutionId; set => ContentNodeRequest.ExecutionId = value; }
    }
}
