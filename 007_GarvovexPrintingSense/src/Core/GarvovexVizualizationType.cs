/*
 * Kinds of visualization output: an image or a shape.
 */
namespace Garvovex.Printing.Sense.Core
{
    public enum GarvovexVizualizationType
    {
        Image,
        Shape
    }
}
