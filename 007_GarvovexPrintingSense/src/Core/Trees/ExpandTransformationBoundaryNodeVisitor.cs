/*
 * Walks a tree and turns each template node it reaches into a transformation node, collecting one
 * content request per template. Content nodes are descended into. Transformation nodes and the
 * replacements are not, so a template nested under another template waits for a later pass. That
 * pass comes once the outer template's content has been swapped in. Requests holds the collected
 * list in visiting order, and TcTransformation returns it to its caller.
 */
using System;
using System.Collections.Generic;
using Garvovex.Printing.Sense.Core.Trees.Template;
using Garvovex.Printing.Sense.Core.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees
{
    public class ExpandTransformationBoundaryNodeVisitor : ITreeVisitor
    {
        private readonly List<IContentNodeRequest> _contentRequestList = new List<IContentNodeRequest>();
        private readonly TcTransformationConfig _config;

        public ExpandTransformationBoundaryNodeVisitor(TcTransformationConfig config)
        {
            ContinueVisit = true;
            _config = config;
        }

        public List<IContentNodeRequest> Requests { get { return _contentRequestList; } }

        public TreeVisitorResult Visit(TreeNode node)
        {
            // Pending placeholders are skipped, and so is anything below them.
            if (node is TransformationNode)
            {
                return new TreeVisitorResult(false);
            }
            if (node is ContentNode)
            {
                return new TreeVisitorResult(true);
            }
            var templateNode = node as TemplateNode;
            if (templateNode == null)
            {
                throw new Exception("Unexpected node type");
            }
            // A template at the root has no parent to be swapped into.
            if (templateNode.Parent == null)
            {
                throw new Exception("Root node cannot be of type template");
            }

            var request = templateNode.CreateContentNodeRequest(_config);
            _contentRequestList.Add(request);

            var transformationNode = new TransformationNode
            {
                Request = request,
                Template = templateNode
            };

            // The swap keeps the same index, so the index loop in TreeNode.Accept goes on to the
            // next sibling without skipping one.
            node.Parent.ReplaceChild(templateNode, transformationNode);

            return new TreeVisitorResult(false);
        }

        public bool ContinueVisit { get; private set; }
    }
}
