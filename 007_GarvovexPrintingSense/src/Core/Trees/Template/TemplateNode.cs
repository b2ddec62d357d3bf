/*
 * An abstract node that a transformation replaces with content. It builds the request to send,
 * then turns either a response or a final failure into a content node, which its parent then
 * holds. It always reports unresolved. TcTransformation increments FailureRetryCount each time it
 * retries a failure.
 */
using Garvovex.Printing.Sense.Core.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Template
{
    public abstract class TemplateNode : TreeNode
    {
        public int FailureRetryCount { get; set; }

        public sealed override bool IsTreeResolved()
        {
            return false;
        }

        public abstract IContentNodeRequest CreateContentNodeRequest(TcTransformationConfig config);

        public abstract ContentNode ApplyResponse(
            IContentNodeResponse response,
            TreeNode parent,
            TcTransformationConfig config
        );

        public abstract ContentNode ApplyFailure(
            FailureContentNodeResponse response,
            TreeNode parent,
            TcTransformationConfig config
        );
    }
}
