namespace Garvovex.Printing
{
    using Filters;
    using Newtonsoft.Json;

    public class EmptyContentNodeResponse : BaseContentNodeResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyContentNodeResponse"/> class.
        /// </summary>
        [JsonConstructor]
        protected EmptyContentNodeResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyContentNodeResponse"/> class.
        /// </summary>
        /// <param name="request">The request.</param>
        public EmptyContentNodeResponse(IContentNodeRequest request) : base(request)
        {
            // Keeps the request's filter sequence instance so the response records which filters
            // produced the empty result.
            this.AppliedFilters = request.Filter;
        }

        public FilterSequence AppliedFilters { get; set; }
    }
}
