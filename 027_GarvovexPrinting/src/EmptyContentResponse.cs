namespace Garvovex.Printing
{
    using Newtonsoft.Json;

    /// <summary>
    /// Response for a content request that produced no content; it carries only the fields copied
    /// from the request.
    /// </summary>
    public class EmptyContentResponse : BaseContentResponse
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyContentResponse" /> class.
        /// </summary>
        [JsonConstructor]
        protected EmptyContentResponse()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EmptyContentResponse" /> class.
        /// </summary>
        /// <param name="request">The request.</param>
        public EmptyContentResponse(IContentRequest request) : base(request)
        {
        }
    }
}
