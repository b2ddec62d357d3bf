/*
 * Leaf placeholder that ties a position in the content tree to a template node still waiting to be
 * expanded. It always reports itself unresolved and refuses children.
 */
using System;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing.Trees.Content
{
    public class TemplateNodeRef : ContentNode
    {
        /// <summary>
        /// The base constructor gets null children and adds nothing, so the throwing AddChild
        /// override below is never reached during construction.
        /// </summary>
        public TemplateNodeRef(TemplateNode targetNode) : base(null)
        {
            if (targetNode is null)
                throw new ArgumentNullException(nameof(targetNode));
            Target = targetNode;
        }

        public TemplateNode Target { get; set; }

        public sealed override bool IsTreeResolved() => false;

        public override ContentNode AddChild(ContentNode child)
        {
            throw new NotSupportedException("TreeNodeRef cannot have children");
        }

        public override bool HasChildren => false;
    }
}
