/*
 * Adds a transformation id to the base content request. The id is kept in the request's
 * ResponseMetadata object instead of a field of its own.
 */
namespace Garvovex.Printing
{
    using System;

    public abstract class BaseContentNodeRequest : BaseContentRequest, IContentNodeRequest
    {
        /// <summary>
        /// Only the connection string is given here; both ids take a fixed default through the
        /// three-argument constructor.
        /// </summary>
        protected BaseContentNodeRequest(string connectionString) : this(Guid.Empty, connectionString, Guid.Empty)
        {
        }

        protected BaseContentNodeRequest(Guid connectionId, string connectionString, Guid executionId) : base(connectionId, connectionString, executionId)
        {
        }

        /// <summary>
        /// Gets or sets the transformation id.
        /// </summary>
        /// <value>
        /// The transformation id.
        /// </value>
        public Guid TransformationId
        {
            // Reads through ResponseMetadata, so a response that copied that object's reference
            // sees the same id.
            get { return this.ResponseMetadata.TransformationId; }
            set { this.ResponseMetadata.TransformationId = value; }
        }
    }
}
