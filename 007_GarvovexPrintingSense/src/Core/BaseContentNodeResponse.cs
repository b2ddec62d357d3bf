/*
 * Base for content node responses: the answered request's id is fixed at construction, while
 * TransformationId stays freely settable.
 */
using System;

namespace Garvovex.Printing.Sense.Core
{
    public abstract class BaseContentNodeResponse : IContentNodeResponse
    {
        protected BaseContentNodeResponse(Guid requestId)
        {
            RequestId = requestId;
        }

        public Guid TransformationId { get; set; }

        public Guid RequestId { get; protected set; }
    }
}
