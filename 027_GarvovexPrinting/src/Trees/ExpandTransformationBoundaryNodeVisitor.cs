/*
 * Visits a content tree top-down and expands every TemplateNodeRef it meets. Offline template
 * nodes are replaced at once by the content nodes they create, and those nodes are visited in
 * turn. Online template nodes are swapped for a TransformationNode, and their request is collected
 * in Requests for the caller to send. The visitor also gives every node a FilterSequence,
 * inherited from the parent or taken from the config. A root-level replacement cannot be spliced
 * into a parent, so it is reported through NewRoot or RootRemoved for TcTransformation to apply.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Filters;

namespace Garvovex.Printing.Trees
{
    public class ExpandTransformationBoundaryNodeVisitor : ITreeVisitor<ContentNode>
    {
        readonly List<IContentNodeRequest> _contentRequestList = new List<IContentNodeRequest>();
        readonly TcTransformationConfig _config;

        public ExpandTransformationBoundaryNodeVisitor(TcTransformationConfig config)
        {
            ContinueVisit = true;
            _config = config;
        }

        public List<IContentNodeRequest> Requests => _contentRequestList;

        public ContentNode NewRoot { get; private set; }

        public bool RootRemoved { get; private set; }

        /// <summary>
        /// Set only in the constructor, so this visitor never stops a traversal early.
        /// </summary>
        public bool ContinueVisit { get; private set; }

        public TreeVisitorResult<ContentNode> Visit(ContentNode node)
        {
            // A TransformationNode is a pending online request, so neither it nor anything below
            // it is expanded again.
            if (node is TransformationNode)
            {
                return new TreeVisitorResult<ContentNode>(false);
            }

            if (node is TemplateNodeRef refNode)
            {
                var templateNode = refNode.Target;
                // Accept visits parents before children, so the parent's Filter has already been
                // set by the time a child reference reads it.
                var filter = node.Parent is null ? _config.Filter : node.Parent.Filter;
                if (filter is null) filter = new FilterSequence(null);
                // The template node's own filter is combined onto the inherited one through
                // Concat; the resulting sequence becomes the filter for everything this reference
                // expands to.
                if (templateNode.NodeFilter != null)
                    filter = filter.Concat(templateNode.NodeFilter);
                var transformationCtx = new TcTransformationContext(_config, refNode.Parent, filter);

                if (templateNode is OnlineTemplateNode onlineTemplateNode)
                {
                    var request = onlineTemplateNode.CreateContentNodeRequest(transformationCtx);
                    request.Filter = filter;
                    // A connection with no entry in DocumentReloadTimestamps throws
                    // KeyNotFoundException, which is swallowed, leaving the request's timestamp
                    // null.
                    DateTime? timestamp = default;
                    try
                    {
                        timestamp = _config.DocumentReloadTimestamps[request.ConnectionId];
                    }
                    catch (System.Collections.Generic.KeyNotFoundException) { }
                    request.LastDocumentReloadTimestamp = timestamp;
                    _contentRequestList.Add(request);

                    // The placeholder keeps both the request, so a later response can be matched
                    // by RequestId, and the original reference, so the response can reach the
                    // OnlineTemplateNode.
                    var transformationNode = new TransformationNode
                    {
                        Request = request,
                        TemplateRef = refNode,
                        Filter = filter
                    };
                    if (refNode.Parent != null)
                        refNode.Parent.ReplaceChild(refNode, transformationNode);
                    else
                        NewRoot = transformationNode;
                    // Accept then visits the TransformationNode, which the first check turns away
                    // at once, so nothing beneath it is traversed.
                    return new TreeVisitorResult<ContentNode>(false, transformationNode);
                }

                if (templateNode is OfflineTemplateNode offlineTemplateNode)
                {
                    // Null results and null or duplicate entries are tolerated: they collapse into
                    // a distinct, non-null array.
                    var newContentNodes = (offlineTemplateNode.CreateContentNodes(transformationCtx) ??
                                            Enumerable.Empty<ContentNode>())
                        .Where(n => !(n is null))
                        .Distinct()
                        .ToArray();
                    // Empty output under a parent removes the reference; at the root it empties
                    // the tree, which the caller does through RootRemoved.
                    if (newContentNodes.Length == 0 && refNode.Parent is null)
                    {
                        RootRemoved = true;
                        return new TreeVisitorResult<ContentNode>(false);
                    }
                    // Overwrites any filter the template node set, so the new nodes take the
                    // reference's combined filter; their descendants pick it up later, through the
                    // null-filter branch below.
                    foreach (var newNode in newContentNodes)
                        newNode.Filter = filter;

                    // With an empty array, ReplaceChild simply drops the reference from its
                    // parent.
                    if (refNode.Parent != null)
                        refNode.Parent.ReplaceChild(refNode, newContentNodes);
                    else
                    {
                        if (newContentNodes.Length > 1)
                            throw new NotSupportedException("Only one root node is supported");
                        NewRoot = newContentNodes[0];
                    }

                    // Returning the new nodes makes Accept visit each of them, so nested
                    // references expand in the same pass; an empty array visits nothing, because a
                    // reference has no children.
                    return new TreeVisitorResult<ContentNode>(true, newContentNodes);
                }
            }

            // Content nodes already carrying a filter keep it. Others inherit from the parent, or
            // from the config at the root, falling back to an empty sequence.
            if (node.Filter is null)
            {
                var f = node.Parent is null ? _config.Filter : node.Parent.Filter;
                if (f is null) f = new FilterSequence(null);
                node.Filter = f;
            }

            return new TreeVisitorResult<ContentNode>(true);
        }
    }
}
