/*
 * Visitor over tree nodes that exposes a ContinueVisit flag and returns a visit result for each
 * node.
 */
namespace Garvovex.Printing.Trees
{
    public interface ITreeVisitor<TN> where TN : TreeNode<TN>
	{
		bool ContinueVisit { get; }

		TreeVisitorResult<TN> Visit(TN node);
	}
}
