using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Template;

namespace Garvovex.Printing.Sense.Trees.Powerpoint
{
    public class ChartNode : OfflineChartAsImageTemplateNode, IHasZIndex
    {
        public override ContentNode ApplyResponse(IContentNodeResponse response, TreeNode parent, TcTransformationConfig config)
        {
            var node = (FloatingImageContentNode)base.ApplyResponse(response, parent, config);
            node.ZIndex = ZIndex;
            return node;
        }
    }
}
