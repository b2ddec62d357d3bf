using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public abstract class LeafTreeNode : TreeNode
    {
        /// <summary>
        /// Reading Children throws, so callers must check HasChildren first.
        /// </summary>
        public override List<TreeNode> Children { get { throw new System.Exception("Leaf node cannot have children"); } }
        public override bool HasChildren { get { return false; } }
    }
}
