/*
 * Template node expanded synchronously: during the boundary visit it returns content nodes
 * directly, with null results and duplicates ignored.
 */
using System.Collections.Generic;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Trees.Template
{
    public abstract class OfflineTemplateNode : TemplateNode
    {
        protected OfflineTemplateNode(IEnumerable<TemplateNode> children) : base(children)
        {
        }

        public abstract IEnumerable<ContentNode> CreateContentNodes(TcTransformationContext transformationCtx);
    }
}
