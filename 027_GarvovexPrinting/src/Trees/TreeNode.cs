/*
 * Generic parent-linked tree shared by template and content nodes. It supports visitor traversal,
 * depth-first typed search, and child edits that keep each child's Parent in step with the list it
 * sits in. Accept iterates over snapshots of the child lists, so a visitor may replace nodes in
 * the tree while it is being walked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Garvovex.Printing.Trees
{
    public abstract class TreeNode<TN>
        where TN : TreeNode<TN>
    {
        private readonly List<TN> _children = new List<TN>();

        /// <summary>
        /// Kept out of Json.NET serialization, so writing the children does not loop back through
        /// their parents.
        /// </summary>
        [JsonIgnore] public virtual TN Parent { get; set; }

        protected TreeNode(IEnumerable<TN> children)
        {
            // Null means no children, not an error.
            if (children == null) return;
            foreach (var c in children)
                AddChild(c);
        }

        public virtual List<TN> Children => _children;

        public virtual bool HasChildren => _children.Count > 0;

        public void Accept(ITreeVisitor<TN> visitor)
        {
            // Checked before the visit, and again before children are visited, so a visitor can
            // stop mid-traversal.
            if (!visitor.ContinueVisit)
                return;

            var r = visitor.Visit((TN)this);
            // No replacement means the node itself stays, so its children are visited if the
            // result asks for it.
            if (r.ReplacedBy == null || r.ReplacedBy.Length == 0)
            {
                if (visitor.ContinueVisit && r.VisitChildren && HasChildren)
                    foreach (TN n in Children.ToArray())
                        n.Accept(visitor);
            }
            else
            {
                // Each replacement is visited in turn. If this node is among them, only its
                // children are visited, not the node again, which avoids visiting it twice.
                foreach (var n in r.ReplacedBy)
                {
                    if (n == this)
                    {
                        if (visitor.ContinueVisit && r.VisitChildren && HasChildren)
                            foreach (TN child in Children.ToArray())
                                child.Accept(visitor);
                    }
                    else
                    {
                        n.Accept(visitor);
                    }
                }
            }
        }

        public T Find<T>() where T : TreeNode<TN>
        {
            // Pre-order: a matching node is returned before its descendants, and the lazy Select
            // stops at the first child subtree that has a match.
            if (this is T thisAsT) return thisAsT;
            if (HasChildren)
                return Children
                    .Select(child => child.Find<T>())
                    .FirstOrDefault(result => !(result is null));
            return null;
        }

        public T Find<T>(Func<T, bool> predicate) where T : TreeNode<TN>
        {
            // A node of type T that fails the predicate is not returned, but its children are
            // still searched.
            if (this is T thisAsT && predicate(thisAsT)) return thisAsT;
            if (HasChildren)
                return Children
                    .Select(child => child.Find(predicate))
                    .FirstOrDefault(result => !(result is null));
            return null;
        }

        public virtual TN AddChild(TN child)
        {
            // Sets the back link but does not remove the child from any previous parent's list.
            child.Parent = (TN)this;
            _children.Add(child);
            return (TN)this;
        }

        public virtual bool RemoveChild(TN child)
        {
            child.Parent = default;
            return _children.Remove(child);
        }

        public bool ReplaceChild(TN oldChild, TN newChild)
        {
            // Finds the first position holding this exact node; if it is absent, false is returned
            // and nothing changes.
            var index = _children.FindIndex(c => c == oldChild);
            if (index < 0) return false;
            oldChild.Parent = default;
            newChild.Parent = (TN)this;
            _children[index] = newChild;
            return true;
        }

        public bool ReplaceChild(TN oldChild, IEnumerable<TN> newChildren)
        {
            var index = _children.FindIndex(c => c == oldChild);
            if (index < 0) return false;
            oldChild.Parent = default(TN);
            // An array argument is used as it is, while other sequences are copied once, so they
            // are enumerated only a single time.
            var nc = newChildren is TN[] n ? n : newChildren.ToArray();
            foreach (var c in nc)
                c.Parent = (TN)this;
            // The new children take the old child's index, so [a, old, b] with [x, y] becomes [a,
            // x, y, b], and an empty sequence just removes the old child.
            _children.RemoveAt(index);
            _children.InsertRange(index, nc);
            return true;
        }
    }
}
