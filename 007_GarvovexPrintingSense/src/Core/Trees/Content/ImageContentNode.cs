/*
 * A content node holding an image as a raw byte array.
 */
using Garvovex.Printing.Trees.Content;

namespace Garvovex.Printing.Sense.Core.Trees.Content
{
    public class ImageContentNode : ContentNode
    {
        public byte[] RawBytes { get; set; }
    }
}
