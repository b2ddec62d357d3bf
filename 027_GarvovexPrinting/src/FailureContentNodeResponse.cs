/*
 * Builds a node-level failure response. The base constructors copy the request's ids, priority,
 * metadata and transformation id; this class adds the exception, a retry flag and the request's
 * filter sequence.
 */
namespace Garvovex.Printing
{
    using System;

    using Filters;
    using Newtonsoft.Json;

    public class FailureContentNodeResponse : BaseContentNodeResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FailureContentNodeResponse"/> class.
        /// </summary>
        [JsonConstructor]
        protected FailureContentNodeResponse()
        {
        }

        /// <summary>
        /// With no cause given, a new generic Exception is stored, so the Exception property is
        /// still set.
        /// </summary>
        public FailureContentNodeResponse(IContentNodeRequest request) : this(request, new Exception("unknown"))
        {
        }

        public FailureContentNodeResponse(IContentNodeRequest request, Exception exception) : base(request)
        {
            this.Exception = exception;
            // Every response built by these constructors starts with ShouldRetry true.
            this.ShouldRetry = true;
            this.AppliedFilter = request.Filter;
        }

        public Exception Exception { get; set; }
        public bool ShouldRetry { get; set; }
        public FilterSequence AppliedFilter { get; set; }
    }
}
