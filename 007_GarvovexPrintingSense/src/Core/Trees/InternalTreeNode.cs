using System.Collections.Generic;

namespace Garvovex.Printing.Sense.Core.Trees
{
    /// <summary>
    /// Keeps its own child list; the base TreeNode.ReplaceChild works on it through Children.
    /// </summary>
    public abstract class InternalTreeNode : TreeNode
    {
        public override List<TreeNode> Children { get { return _children; } }
        public override bool HasChildren { get { return _children.Count > 0; } }

        public override TreeNode AddChild(TreeNode child)
        {
            child.Parent = this;
            _children.Add(child);
            return this;
        }

        private readonly List<TreeNode> _children = new List<TreeNode>();
    }
}
