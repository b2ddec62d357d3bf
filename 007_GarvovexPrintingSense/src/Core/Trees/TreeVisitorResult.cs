/*
 * Tells TreeNode.Accept whether to descend into the visited node's children.
 */
namespace Garvovex.Printing.Sense.Core.Trees
{
    public class TreeVisitorResult
    {
        public TreeVisitorResult(bool visitChildren)
        {
            VisitChildren = visitChildren;
        }

        public bool VisitChildren { get; private set; }
    }
}
