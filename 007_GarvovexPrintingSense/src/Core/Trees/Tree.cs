/*
 * Holds a document root and passes resolution checks, searches and counts on to it. Find returns
 * null and Count returns 0 for an empty tree, but IsResolved needs Root to be set.
 */
using System;
using Garvovex.Printing.Sense.Core.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public class Tree
    {
        public Tree()
        {
        }

        public Tree(DocumentContentNode root)
        {
            Root = root;
        }

        public DocumentContentNode Root { get; set; }

        public bool IsResolved()
        {
            return Root.IsTreeResolved();
        }

        public TN Find<TN>(Func<TN, bool> predicate)
            where TN : TreeNode
        {
            if(Root == null)
            {
                return null;
            }
            return Root.Find(predicate);
        }

        /// <summary>
        /// Counts only the leaves that match, because TreeNode.Count tests a node only when that
        /// node has no children.
        /// </summary>
        public int Count(Func<TreeNode, bool> predicate)
        {
            if(Root == null)
            {
                return 0;
            }
            return Root.Count(predicate);
        }
    }
}
