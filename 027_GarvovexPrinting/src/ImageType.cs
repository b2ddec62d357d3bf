/*
 * Lists the image encodings a rendered frame or image may use.
 */
namespace Garvovex.Printing
{
    public enum ImageType
    {
        Png,
        Jpeg,
        Svg
    }
}
