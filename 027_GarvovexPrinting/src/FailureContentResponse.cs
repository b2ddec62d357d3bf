/*
 * Builds a request-level failure response that copies the request's ids, priority and metadata,
 * and records an exception with a retry flag.
 */
namespace Garvovex.Printing
{
    using System;

    using Newtonsoft.Json;

    public class FailureContentResponse : BaseContentResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FailureContentResponse"/> class.
        /// </summary>
        [JsonConstructor]
        protected FailureContentResponse()
        {
        }

        /// <summary>
        /// With no cause given, a new generic Exception is stored.
        /// </summary>
        public FailureContentResponse(IContentRequest request) : this(request, new Exception("unknown"))
        {
        }

        public FailureContentResponse(IContentRequest request, Exception exception) : base(request)
        {
            this.Exception = exception;
            // ShouldRetry starts true for every response built through these constructors.
            this.ShouldRetry = true;
        }

        public Exception Exception { get; set; }
        public bool ShouldRetry { get; set; }
    }
}
