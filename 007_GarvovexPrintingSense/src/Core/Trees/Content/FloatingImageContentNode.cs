/*
 * An image content node that also has a floating position, a size and a z-index. It implements the
 * floating-position and z-index interfaces, so it can be handled through them alongside slide item
 * nodes and text nodes. IsStaticImage is an extra flag.
 */
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    public class FloatingImageContentNode : ImageContentNode, IHasFloatingPosition, IHasZIndex
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }
        public bool IsStaticImage { get; set; }
    }
}
