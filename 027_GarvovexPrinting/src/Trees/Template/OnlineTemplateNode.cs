/*
 * Template node whose content depends on an external request. It builds the request during
 * expansion, then turns the matching response, or a failure whose retries are used up, into
 * content nodes.
 */
using System.Collections.Generic;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Trees.Template
{
    public abstract class OnlineTemplateNode : TemplateNode
    {
        protected OnlineTemplateNode() : this(null)
        {
        }

        protected OnlineTemplateNode(IEnumerable<TemplateNode> children) : base(children)
        {
        }

        /// <summary>
        /// Called once per expansion, with the caller filling in Filter and
        /// LastDocumentReloadTimestamp after it returns.
        /// </summary>
        public abstract IContentNodeRequest CreateContentNodeRequest(TcTransformationContext transformationCtx);
        public abstract IEnumerable<ContentNode> ApplyResponse(IContentNodeResponse response, TcTransformationContext transformationCtx);
        public abstract IEnumerable<ContentNode> ApplyFailure(FailureContentNodeResponse response, TcTransformationContext transformationCtx);
    }
}
