/*
 * Variant of the offline chart node that takes the single image node the base produces and sets
 * its ZIndex from this node.
 */
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees.Template;
using System.Collections.Generic;
using System.Linq;

namespace Garvovex.Printing.Sense.Trees.Powerpoint
{
    public class ChartNode : OfflineChartAsImageTemplateNode, IHasZIndex
    {
        public override IEnumerable<ContentNode> ApplyResponse(IContentNodeResponse response, TcTransformationContext config)
        {
            // Single throws unless the base returns exactly one node, and the cast expects a
            // FloatingImageContentNode.
            var node = (FloatingImageContentNode)base.ApplyResponse(response, config).Single();
            node.ZIndex = ZIndex;
            return new[] { node };
        }
    }
}
