namespace Garvovex.Printing
{
    using System;

    using Newtonsoft.Json;

    /// <summary>
    /// Defines a base request response.
    /// </summary>
    public abstract class BaseContentResponse : IContentResponse
    {
        /// <summary>
        /// Never null: starts with an instance and the setter rejects null.
        /// </summary>
        private RequestPerformance _performance = new RequestPerformance();

        /// <summary>
        /// Matches the request default so a response built by the parameterless constructor still
        /// has priority 5.
        /// </summary>
        private int _priority = 5;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseContentResponse"/> class.
        /// </summary>
        [JsonConstructor]
        protected BaseContentResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseContentResponse"/> class.
        /// </summary>
        /// <param name="request">The request.</param>
        protected BaseContentResponse(IContentRequest request)
        {
            this.RequestId = request.RequestId;
            // Same metadata instance as the request, so later changes on either side show on both.
            this.ResponseMetadata = request.ResponseMetadata;
            this.ConnectionId = request.ConnectionId;
            this.ConnectionString = request.ConnectionString;
            this.ExecutionId = request.ExecutionId;
            // Goes through the clamping setter, so the priority stays in 0 to 10 even if a request
            // implementation reports a value outside it.
            this.Priority = request.Priority;
        }

        /// <summary>
        /// Gets or sets the request id.
        /// </summary>
        /// <value>
        /// The request id.
        /// </value>
        public virtual Guid RequestId { get; set; }

        /// <summary>
        /// Gets or sets the engine id where the request was executed.
        /// </summary>
        /// <value>
        /// The engine id.
        /// </value>
        public virtual Guid EngineId { get; set; }

        /// <summary>
        /// Gets or sets the connection id where the request was executed.
        /// </summary>
        /// <value>
        /// The connection id.
        /// </value>
        public virtual Guid ConnectionId { get; set; }

        /// <summary>
        /// Gets or sets the execution id for the content request.
        /// </summary>
        /// <value>
        /// The execution id.
        /// </value>
        public Guid ExecutionId { get; set; }

        /// <summary>
        /// Gets or sets the connection string where the request was executed.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Gets or sets the request priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        public virtual int Priority
        {
            get
            {
                return this._priority;
            }
            set
            {
                // Same 0 to 10 clamp as requests: 11 becomes 10.
                this._priority = Math.Max(0, Math.Min(value, 10));
            }
        }

        /// <summary>
        /// Gets or sets the performance related measurements.
        /// </summary>
        /// <value>
        /// The performance related measurements.
        /// </value>
        /// <exception cref="System.ArgumentNullException"><c>value</c> is null reference</exception>
        public virtual RequestPerformance Performance
        {
            get
            {
                return this._performance;
            }
            set
            {
                // Rejecting null keeps Performance always safe to dereference.
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                this._performance = value;
            }
        }

        /// <summary>
        /// Gets or sets the response metadata.
        /// </summary>
        /// <value>
        /// The metadata.
        /// </value>
        public ContentReqestMetadata ResponseMetadata { get; set; }
    }
}
