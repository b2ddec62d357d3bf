/*
 * A visitor over tree nodes that reports whether visiting should continue.
 */
namespace Garvovex.Printing.Sense.Core.Trees
{
    public interface ITreeVisitor
    {
        bool ContinueVisit { get; }
        TreeVisitorResult Visit(TreeNode node);
    }
}
