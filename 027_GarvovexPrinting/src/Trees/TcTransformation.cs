/*
 * Drives the template-to-content transformation over possibly several rounds. Begin seeds the
 * content tree with a reference to the template root, expands it and returns the online requests
 * it produced. Each response passed to ApplyResponse replaces its TransformationNode with new
 * content, or re-issues the request on a retryable failure. It returns whatever further requests
 * that new content needs. The caller repeats until IsResolved holds, and ContentTree is the state
 * that all these calls share.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing.Trees
{
    public class TcTransformation
    {
        public TcTransformation(TemplateTree templateTree, TcTransformationConfig config)
        {
            TemplateTree = templateTree;
            Config = config;
        }

        public TcTransformation(TemplateTree templateTree, ContentTree contentTree, TcTransformationConfig config)
        {
            TemplateTree = templateTree;
            ContentTree = contentTree;
            Config = config;
        }

        public TemplateTree TemplateTree { get; protected set; }
        public ContentTree ContentTree { get; protected set; }
        public TcTransformationConfig Config { get; protected set; }

        public bool IsResolved
        {
            get
            {
                // No content tree at all counts as resolved.
                if (ContentTree is null) return true;
                return ContentTree.IsResolved();
            }
        }

        public List<IContentNodeRequest> Begin()
        {
            // A missing template yields an empty content tree, replacing any tree passed in, and
            // no requests.
            if (TemplateTree is null || TemplateTree.Root is null)
            {
                ContentTree = new ContentTree();
                return new List<IContentNodeRequest>();
            }

            if (ContentTree is null) ContentTree = new ContentTree();
            // Keeps an existing root, so a content tree passed to the constructor resumes from its
            // own state.
            if (ContentTree.Root is null)
            {
                var ntemplate = TemplateTree.Root;
                ContentTree.Root = new TemplateNodeRef(ntemplate);
            }

            return ExpandTransformationBoundary(ContentTree.Root);
        }

        private List<IContentNodeRequest> ExpandTransformationBoundary(ContentNode root)
        {
            var visitor = new ExpandTransformationBoundaryNodeVisitor(Config);
            root.Accept(visitor);
            // NewRoot wins over RootRemoved; neither set means the root was changed in place or
            // kept.
            if (visitor.NewRoot != null) ContentTree.Root = visitor.NewRoot;
            else if (visitor.RootRemoved) ContentTree.Root = null;
            return visitor.Requests;
        }

        /// <summary>
        /// Each root gets its own visitor, so root-level replacements are applied per node and all
        /// their requests are concatenated.
        /// </summary>
        private List<IContentNodeRequest> ExpandTransformationBoundary(IEnumerable<ContentNode> roots) =>
            roots.SelectMany(ExpandTransformationBoundary).ToList();

        public List<IContentNodeRequest> ApplyResponse(IContentNodeResponse response)
        {
            if (response is null || ContentTree is null) return new List<IContentNodeRequest>();

            // Depth-first search for the first pending node whose request carries this RequestId;
            // an unknown or already handled id returns an empty list.
            var transformationNode = ContentTree.Find<TransformationNode>(n =>
                n.Request.RequestId.Equals(response.RequestId));
            if (transformationNode is null) return new List<IContentNodeRequest>();

            var templateNode = transformationNode.TemplateRef.Target as OnlineTemplateNode;
            if (templateNode is null) return null;

            var parent = transformationNode.Parent;
            List<ContentNode> newContentNodes;
            if (response is FailureContentNodeResponse failure)
            {
                // With the default MaxFailureRetry of 4, failures at retry counts 0 to 3 are
                // re-sent, so a fifth retryable failure goes to ApplyFailure instead.
                if (failure.ShouldRetry && transformationNode.FailureRetryCount < Config.MaxFailureRetry)
                {
                    // The same request object is re-sent with a higher priority and a fresh
                    // deadline of now plus MaxRequestDuration; the node stays in the tree so the
                    // next response still matches.
                    ++transformationNode.Request.Priority;
                    ++transformationNode.FailureRetryCount;
                    transformationNode.Request.MaxRequestDuration = Config.MaxRequestDuration;
                    transformationNode.Request.AbsoluteTimeout = DateTime.UtcNow.Add(Config.MaxRequestDuration);
                    return new List<IContentNodeRequest>
                    {
                        transformationNode.Request
                    };
                }

                // The template node gets its original parent and filter, so failure content is
                // built under the same context as a successful response would be.
                var failureCtx = new TcTransformationContext(Config, parent, transformationNode.Filter);
                newContentNodes = (templateNode.ApplyFailure(failure, failureCtx) ?? Enumerable.Empty<ContentNode>())
                    .Where(n => !(n is null))
                    .Distinct()
                    .ToList();
            }
            else
            {
                var responseCtx = new TcTransformationContext(Config, parent, transformationNode.Filter);
                newContentNodes = (templateNode.ApplyResponse(response, responseCtx) ?? Enumerable.Empty<ContentNode>())
                    .Where(n => !(n is null))
                    .Distinct()
                    .ToList();
            }

            if (newContentNodes.Count == 0)
            {
                // If there is no parent, this must be the root object (at least that is what we
                // assume, since  TransformationNodes  always have a (Online)TemplateTreeNode as
                // parent in the template tree).  If it does not return content nodes, we expect
                // the resulting document to be empty, i.e. contain no pages.
                if (!(parent is null))
                    parent.RemoveChild(transformationNode);
                else
                    ContentTree.Root = null;
                return new List<IContentNodeRequest>();
            }

            // Expand each result node with their respective filters
            Action<ContentNode, ContentNode> initNode = null;
            // Walks each new subtree, filling only missing filters from the nearest node above, or
            // from the TransformationNode's filter at the top. Nodes that already have one keep
            // it.
            initNode = (n, parent2) =>
            {
                if (n.Filter is null) n.Filter = parent2?.Filter ?? transformationNode.Filter;
                if (!n.HasChildren) return;
                // References are skipped here, because the visitor in ExpandTransformationBoundary
                // gives them their filter from their parent.
                foreach (var c in n.Children.Where(contentNode =>
                    !(contentNode is TemplateNodeRef)))
                    initNode(c, n);
            };
            foreach (var n in newContentNodes)
                initNode(n, null);

            // Replace current node (at the transformation boundary) with new nodes
            if (parent != null)
            {
                // Splices all new nodes in at the old node's position, keeping sibling order.
                parent.ReplaceChild(transformationNode, newContentNodes);
            }
            else
            {
                if (newContentNodes.Count > 1)
                    throw new NotSupportedException("Only one root node is supported");
                ContentTree.Root = newContentNodes[0];
            }

            // The new nodes may hold further template references, so they are expanded now, and
            // any online requests they create are returned for the next round.
            return ExpandTransformationBoundary(newContentNodes);
        }
    }
}
