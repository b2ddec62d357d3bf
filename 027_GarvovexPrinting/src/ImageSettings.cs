using System.Collections.Generic;

namespace Garvovex.Printing
{
    /// <summary>
    /// Output settings for a rendered page image; Type selects the encoding of the produced frame.
    /// </summary>
    public class ImageSettings
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int DPI { get; set; }
        public ImageType Type { get; set; }
        public int CompressionLevel { get; set; }
        public float Zoom { get; set; }
        public bool TransparentBackGround { get; set; }
        /// <summary>Named extras of an image, such as the "color" a shape is recoloured with.</summary>
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
    }
}
