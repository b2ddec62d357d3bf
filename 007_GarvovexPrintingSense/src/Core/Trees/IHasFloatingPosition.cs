/*
 * An element placed freely by left, top, width and height, all given as floats.
 */
namespace Garvovex.Printing.Sense.Core.Trees
{
    public interface IHasFloatingPosition
    {
        float Left { get; set; }
        float Top { get; set; }
        float Width { get; set; }
        float Height { get; set; }
    }
}
