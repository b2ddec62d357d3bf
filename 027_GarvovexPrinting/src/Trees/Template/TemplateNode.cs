/*
 * Base class for template-tree nodes, adding an optional filter that expansion combines with the
 * inherited one, and a list of filter ids.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Trees.Template
{
    public abstract class TemplateNode : TreeNode<TemplateNode>
    {
        readonly IList<Guid> _nodeFilterIds = new List<Guid>();

        protected TemplateNode(IEnumerable<TemplateNode> children) : base(children)
        {
        }

        public FilterSequence NodeFilter { get; set; }

        /// <summary>
        /// Get-only, yet the list itself is mutable, so callers change its contents rather than
        /// replacing it.
        /// </summary>
        public virtual IList<Guid> NodeFilterIds
        {
            get { return _nodeFilterIds; }
        }
    }
}
