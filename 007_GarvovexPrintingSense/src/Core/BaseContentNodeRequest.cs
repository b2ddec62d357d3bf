/*
 * Base for content node requests. It requires a non-null connection string, then stamps a fresh
 * random request id and defaults to the ReturnDefault empty strategy at priority 50.
 */
using System;
using Garvovex.Printing.Sense.Core.Trees.ContentNodes.Content;

namespace Garvovex.Printing.Sense.Core
{
    public abstract class BaseContentNodeRequest : IContentNodeRequest
    {
        protected BaseContentNodeRequest(string connectionString)
        {
            if (connectionString == null)
            {
                throw new ArgumentNullException("connectionString");
            }
            ConnectionString = connectionString;
            // RequestId can only be set here or by subclasses; responses receive it through their
            // constructor to name the request they answer.
            RequestId = Guid.NewGuid();
            EmptyStrategy = ContentNodeEmptyStrategy.ReturnDefault;
            Priority = 50;
        }

        public Guid RequestId { get; protected set; }

        public string ConnectionString { get; protected set; }

        public Guid TransformationId { get; set; }

        public ContentNodeEmptyStrategy EmptyStrategy { get; set; }

        public int Priority { get; set; }
    }
}
