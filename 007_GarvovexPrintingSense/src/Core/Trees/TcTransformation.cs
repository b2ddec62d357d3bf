/*
 * Drives a tree from templates to content in rounds. Begin walks the whole tree once, replacing
 * each reachable template with a transformation node, and returns the requests to send out. Each
 * later response goes to ApplyResponse, which finds the matching pending node, builds content from
 * its template, swaps that content in and expands the new subtree. It returns any further
 * requests. IsResolved turns true once every node in the tree reports itself resolved.
 */
using System.Collections.Generic;
using Garvovex.Printing.Sense.Core.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public class TcTransformation
    {
        public TcTransformation(Tree tree, TcTransformationConfig config)
        {
            Tree = tree;
            Config = config;
        }

        public Tree Tree { get; protected set; }
        public TcTransformationConfig Config { get; protected set; }

        /// <summary>
        /// False when there is no tree; when there is a tree, its Root must be set, because
        /// Tree.IsResolved reads it directly.
        /// </summary>
        public bool IsResolved
        {
            get { return Tree?.IsResolved() ?? false; }
        }

        public IEnumerable<IContentNodeRequest> Begin()
        {
            if (Tree == null)
            {
                return new List<IContentNodeRequest>();
            }
            return ExpandTransformationBoundary(Tree.Root);
        }

        private IEnumerable<IContentNodeRequest> ExpandTransformationBoundary(TreeNode root)
        {
            var visitor = new ExpandTransformationBoundaryNodeVisitor(Config);
            root.Accept(visitor);
            return visitor.Requests;
        }

        public IEnumerable<IContentNodeRequest> ApplyResponse(IContentNodeResponse response)
        {
            if (response == null || Tree == null)
            {
                return new List<IContentNodeRequest>();
            }

            // Matching is on RequestId. A response whose node was already replaced, or whose id is
            // unknown, is not found and produces no new requests.
            var transformationNode = Tree.Find<TransformationNode>(n => n.Request.RequestId.Equals(response.RequestId));
            if (transformationNode == null)
            {
                return new List<IContentNodeRequest>();
            }
            var parent = transformationNode.Parent;
            ContentNode mediaNode;

            var failureResponse = response as FailureContentNodeResponse;
            if (failureResponse != null)
            {
                // A retry resends the same request object. With the default limit of 2, the first
                // two failures retry (count 0 to 1, then 1 to 2), and the third runs ApplyFailure
                // because 2 < 2 is false.
                if (transformationNode.Template.FailureRetryCount < Config.MaxFailureRetry)
                {
                    transformationNode.Template.FailureRetryCount++;
                    return new List<IContentNodeRequest> { transformationNode.Request };
                }
                mediaNode = transformationNode.Template.ApplyFailure(failureResponse, parent, Config);
            }
            else
            {
                mediaNode = transformationNode.Template.ApplyResponse(response, parent, Config);
            }
            
            // The content node takes the placeholder's slot, and ReplaceChild sets its Parent.
            parent.ReplaceChild(transformationNode, mediaNode);

            // Only the new subtree is walked, so templates inside the produced content become the
            // next requests.
            return ExpandTransformationBoundary(mediaNode);
        }
    }
}
