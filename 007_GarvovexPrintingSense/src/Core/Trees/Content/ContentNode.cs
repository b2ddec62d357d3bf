/*
 * Base for content nodes: a node is resolved only when every descendant is resolved, and a
 * childless node counts as resolved.
 */
using System.Linq;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    public abstract class ContentNode : TreeNode
    {
        public sealed override bool IsTreeResolved()
        {
            return HasChildren ? Children.All(c => c.IsTreeResolved()) : true;
        }
    }
}
