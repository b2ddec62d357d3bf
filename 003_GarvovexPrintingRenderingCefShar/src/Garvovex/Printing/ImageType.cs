/*
 * Output encodings that a frame capture can be asked to produce.
 */
using System.Drawing.Imaging;

namespace Garvovex.Printing
{
    public enum ImageType
    {
        Png,
        Jpeg
    }
}
