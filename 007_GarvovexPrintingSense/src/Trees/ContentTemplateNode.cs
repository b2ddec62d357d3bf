using System.Collections.Generic;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;

namespace Garvovex.Printing.Sense.Trees
{
    /// <summary>
    /// A template node standing for a fixed content node (a document, a slide, a text): the content node goes into
    /// the content tree with this node's children as its template references. The composers are keyed by the
    /// document kinds of this node.
    /// </summary>
    public class ContentTemplateNode<TContent> : OfflineTemplateNode where TContent : ContentNode
    {
        public ContentTemplateNode(TContent content, IEnumerable<TemplateNode> children) : base(children)
        {
            Content = content;
        }

        public TContent Content { get; }

        public override IEnumerable<ContentNode> CreateContentNodes(TcTransformationContext transformationCtx)
        {
            foreach (var child in Children)
                Content.AddChildAsRef(child);
            return new[] { Content };
        }
    }
}
