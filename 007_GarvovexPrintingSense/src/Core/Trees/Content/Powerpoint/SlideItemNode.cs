/*
 * Abstract base for content nodes placed on a slide. It gives each node a left and top position, a
 * width, a height and a z-index through the floating-position and z-index interfaces.
 */
using Garvovex.Printing.Trees.Content;
using Garvovex.Printing.Trees;

namespace Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint
{
    /// <summary>
    /// Class SlideItemNode.
    /// </summary>
    public abstract class SlideItemNode : ContentNode, IHasFloatingPosition, IHasZIndex
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public int ZIndex { get; set; }
    }
}
