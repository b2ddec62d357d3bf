namespace Garvovex.Printing
{
    using System;

    using Newtonsoft.Json;

    public abstract class BaseContentNodeResponse : BaseContentResponse, IContentNodeResponse
    {
        [JsonConstructor]
        protected BaseContentNodeResponse()
        {
        }

        /// <summary>
        /// Copies the transformation id once; it is a separate property here, not tied to
        /// ResponseMetadata as on the request.
        /// </summary>
        protected BaseContentNodeResponse(IContentNodeRequest request)
            : base(request)
        {
            this.TransformationId = request.TransformationId;
        }

        /// <summary>
        /// Gets or sets the transformation id.
        /// </summary>
        /// <value>
        /// The transformation id.
        /// </value>
        public virtual Guid TransformationId { get; set; }
    }
}
