namespace Garvovex.Printing
{
    using System;
    using Filters;

    /// <summary>
    /// Base for content lookups: each instance gets a fresh request id, default priority 5, the
    /// AddStaticContent empty strategy and an empty filter sequence.
    /// </summary>
    public abstract class BaseContentRequest : IContentRequest
    {
        protected BaseContentRequest(Guid connectionId, string connectionString, Guid executionId)
        {
            // A new id is made per instance; responses copy it so they can be matched back to this
            // request.
            this.RequestId = Guid.NewGuid();
            // The metadata object is shared by reference with responses built from this request.
            this.ResponseMetadata = new ContentReqestMetadata();
            this.EmptyStrategy = ContentNodeEmptyStrategy.AddStaticContent;
            // Writes the field directly; 5 sits inside the 0 to 10 range the setter enforces.
            this._priority = 5;
            this.CanTriggerMoreRequests = false;
            this.ConnectionId = connectionId;
            this.ConnectionString = connectionString;
            this.ExecutionId = executionId;
            this.Filter = new FilterSequence();
        }

        /// <summary>
        /// Defines the strategy to be used when the node is empty.
        /// </summary>
        public ContentNodeEmptyStrategy EmptyStrategy { get; set; }

        /// <summary>
        /// Gets or sets the request id.
        /// </summary>
        /// <value>
        /// The request id.
        /// </value>
        public Guid RequestId { get; set; }

        /// <summary>
        /// Gets or sets the response metadata.
        /// </summary>
        /// <value>
        /// The metadata.
        /// </value>
        public ContentReqestMetadata ResponseMetadata { get; set; }

        /// <summary>
        /// Gets or sets the unique id for the connection.
        /// </summary>
        public Guid ConnectionId { get; protected set; }

        /// <summary>
        /// Gets or sets the source connection string.
        /// </summary>
        public string ConnectionString { get; protected set; }

        /// <summary>
        /// Gets or sets the Statistics Correlation Id.
        /// </summary>
        public string StatsCorrelationId { get; protected set; }

        /// <summary>
        /// Gets or sets the filter sequence.
        /// </summary>
        /// <value>
        /// The filter sequence.
        /// </value>
        public FilterSequence Filter { get; set; }

        private int _priority;

        /// <summary>
        /// Gets or sets the request priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public int Priority
        {
            get
            {
                return this._priority;
            }
            set
            {
                // Clamps to 0 to 10: for example 15 becomes 10 and -3 becomes 0.
                this._priority = Math.Max(0, Math.Min(value, 10));
            }
        }

        /// <summary>
        /// Gets or sets the maximum request duration.
        /// </summary>
        public TimeSpan MaxRequestDuration { get; set; }

        /// <summary>
        /// Gets or sets the absolute timeout, if applicable.
        /// </summary>
        public DateTime? AbsoluteTimeout { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this request can trigger more requests.
        /// </summary>
        public bool CanTriggerMoreRequests { get; set; }

        /// <summary>
        /// Gets or sets the last document reload timestamp, if available.
        /// </summary>
        public DateTime? LastDocumentReloadTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the last meta-data reload timestamp, if available.
        /// </summary>
        public DateTime? LastMetadataReloadTimestamp { get; set; }

        /// <summary>
        /// Gets or sets the execution id.
        /// </summary>
        /// <value>
        /// The execution id.
        /// </value>
        public Guid ExecutionId { get; set; }
    }
}
