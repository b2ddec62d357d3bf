/*
 * Base for every tree node. It holds a parent link and, by default, its own child list, and it
 * supplies the shared walks. Accept runs a visitor depth-first in pre-order, which lets the
 * visitor prune subtrees or stop the walk. Find returns the first match in that same order, and
 * Count tallies the matching leaves. AddChild and ReplaceChild keep Parent in step with the child
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing.Sense.Core.Trees
{
    /// <summary>
    /// Class TreeNode.
    /// </summary>
    public abstract class TreeNode
    {
        public abstract bool IsTreeResolved();

        private readonly List<TreeNode> _children = new List<TreeNode>();
        public virtual TreeNode Parent { get; set; }
        public virtual List<TreeNode> Children { get { return _children; } }
        public virtual bool HasChildren { get { return _children.Count > 0; } }
 
        public void Accept(ITreeVisitor visitor)
        {
            if(!visitor.ContinueVisit)
            {
                return;
            }
            var result = visitor.Visit(this);
            // ContinueVisit is checked again after Visit, so a visitor can stop the walk during
            // Visit before this node's children are visited.
            if (visitor.ContinueVisit && result.VisitChildren && HasChildren)
            {
                // Children and its Count are read on each pass, so a child replaced at index i
                // during its own visit does not break the loop.
                for (int i = 0; i < Children.Count; i++)
                {
                    Children[i].Accept(visitor);
                }
            } 
        }

        public T Find<T>() where T : TreeNode
        {
            return Find<T>(predicate => true);
        }

        /// <summary>
        /// This node is tested before its children, so a matching ancestor wins over any matching
        /// descendant.
        /// </summary>
        public T Find<T>(Func<T, bool> predicate)
            where T : TreeNode
        {
            var mediaNode = this as T;
            if (mediaNode != null && predicate(mediaNode))
            {
                return mediaNode;
            }

            if (HasChildren)
            {
                // The lazy Select with FirstOrDefault stops at the first child subtree that
                // returns a match.
                return Children.Select(child => child.Find<T>(predicate))
                    .FirstOrDefault(result => result != null);
            }

            return null;
        }

        /// <summary>
        /// Only leaves are tested. For a root with two leaf children of which one matches, the
        /// result is 1, and the root itself is never tested. A null predicate yields 0.
        /// </summary>
        public int Count(Func<TreeNode, bool> predicate)
        {
            if (predicate == null)
            {
                return 0;
            }
            var count = 0;
            if (!HasChildren)
            {
                return predicate(this) ? 1 : 0;
            }
            foreach (var child in Children)
            {
                count += child.Count(predicate);
            }
            return count;
        }

        /// <summary>
        /// Sets the child's Parent before adding it, and returns this so calls can be chained.
        /// </summary>
        public virtual TreeNode AddChild(TreeNode child)
        {
            child.Parent = this;
            _children.Add(child);
            return this;
        }

        public void AddChildren(TreeNode[] children)
        {
            if (children == null || children.Length == 0)
            {
                return;
            }
            foreach (var child in children)
            {
                AddChild(child);
            }
        }

        /// <summary>
        /// Matches by reference, in the node's Children (a subclass's own list where it keeps one).
        /// Returns false when the child is absent.
        /// </summary>
        public bool ReplaceChild(TreeNode oldChild, TreeNode newChild)
        {
            // The comparison is by reference, so a distinct node that is equal in value is not
            // found.
            var ix = Children.FindIndex(c => c == oldChild);

            if (ix < 0)
            {
                return false;
            }

            // Clears the detached node's Parent so that it no longer points into the tree.
            oldChild.Parent = null;
            newChild.Parent = this;
            Children[ix] = newChild;

            return true;
        }
    }
}
