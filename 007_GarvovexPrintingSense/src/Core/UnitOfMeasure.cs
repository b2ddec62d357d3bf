/*
 * Units of measure for sizes: inch, millimeter or pixel.
 */
namespace Garvovex.Printing.Sense.Core
{
    public enum UnitOfMeasure
    {
        Inch = 0,
        Millimeter = 1,
        Pixel = 2
    }
}
