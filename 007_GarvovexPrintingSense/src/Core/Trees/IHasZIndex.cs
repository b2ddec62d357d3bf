/*
 * An element whose stacking order is given by an integer z-index.
 */
namespace Garvovex.Printing.Sense.Core.Trees
{
    public interface IHasZIndex
    {
        int ZIndex { get; set; }
    }
}
