/*
 * Generic tree with an optional root, specialised into template and content trees, plus the result
 * a visitor returns for each node: whether to descend, and any replacement nodes.
 */
using System;

namespace Garvovex.Printing.Trees
{
	public class Tree<TN> where TN : TreeNode<TN>
	{
		public Tree()
		{
		}

		public Tree(TN root)
		{
			Root = root;
		}

		public TN Root { get; set; }

		public T Find<T>(Func<T, bool> predicate) where T : TreeNode<TN>
		{
			// An empty tree yields null; otherwise the search is delegated to the root's Find.
			if (Root == null) return default(T);
			return Root.Find(predicate);
		}
	}

	public class TemplateTree : Tree<Template.TemplateNode>
	{
		public TemplateTree()
		{
		}

		public TemplateTree(Template.TemplateNode root) : base(root)
		{
		}
	}

	public class ContentTree : Tree<Content.ContentNode>
	{
		public ContentTree()
		{
		}

		public ContentTree(Content.ContentNode root) : base(root)
		{
		}

		public bool IsResolved()
		{
			// A tree with no root counts as resolved.
			if (Root == null) return true;
			return Root.IsTreeResolved();
		}
	}

    public class TreeVisitorResult<TN> where TN : TreeNode<TN>
	{
		public TreeVisitorResult(bool visitChildren)
		{
			VisitChildren = visitChildren;
		}

		public TreeVisitorResult(bool visitChildren, TreeNode<TN>[] replacedBy)
		{
			VisitChildren = visitChildren;
			ReplacedBy = replacedBy;
		}

		/// <summary>
		/// A single replacement is wrapped in a one-element array.
		/// </summary>
		public TreeVisitorResult(bool visitChildren, TreeNode<TN> replacedBy) : this(visitChildren, new[] { replacedBy })
		{
		}

		public bool VisitChildren { get; }
		public TreeNode<TN>[] ReplacedBy { get; }
	}
}
