/*
 * Base class for content-tree nodes. A node either is content or, as a TemplateNodeRef, stands for
 * a template node that has not been expanded yet. Each node carries the FilterSequence it was
 * expanded under, and resolution is checked recursively down its children.
 */
using System.Linq;
using System.Collections.Generic;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing.Trees.Content
{
    public abstract class ContentNode : TreeNode<ContentNode>
    {
        protected ContentNode() : this(null)
        {
        }

        protected ContentNode(IEnumerable<ContentNode> children) : base(children)
        {
        }

        public virtual TemplateNode TemplateNode { get; set; }

        public virtual bool HasTemplateNode => !(TemplateNode is null);

        public FilterSequence Filter { get; protected internal set; }

        /// <summary>
        /// A leaf counts as resolved. A node with children is resolved only when all of them are,
        /// so one TemplateNodeRef anywhere below makes this whole subtree unresolved.
        /// </summary>
        public virtual bool IsTreeResolved() => HasChildren ? Children.All(c => c.IsTreeResolved()) : true;

        /// <summary>
        /// Returns the new reference node rather than this node, which is what AddChild returns, so
        /// the caller can keep hold of the placeholder.
        /// </summary>
        public virtual TemplateNodeRef AddChildAsRef(TemplateNode tnode)
        {
            var refNode = new TemplateNodeRef(tnode);
            AddChild(refNode);
            return refNode;
        }
    }
}
