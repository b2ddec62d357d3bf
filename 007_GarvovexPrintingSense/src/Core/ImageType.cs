/*
 * Output image formats: PNG, JPEG or SVG.
 */
namespace Garvovex.Printing.Sense.Core
{
    public enum ImageType
    {
        Png,
        Jpeg,
        Svg
    }
}
