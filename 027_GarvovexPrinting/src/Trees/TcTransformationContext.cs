/*
 * Bundles the config, the content node under which new nodes will be placed, and the active
 * filter, and hands them to template nodes whenever they create requests or content. A fresh
 * context is built for each such call.
 */
using System.Collections.Concurrent;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Trees
{
    public class TcTransformationContext
    {
        public TcTransformationContext(TcTransformationConfig configuration, ContentNode parentContentNode, FilterSequence filter)
        {
            Configuration = configuration;
            ParentContentNode = parentContentNode;
            Filter = filter;
        }

        public TcTransformationConfig Configuration { get; set; }
        public ContentNode ParentContentNode { get; set; }
        public FilterSequence Filter { get; set; }
    }
}
