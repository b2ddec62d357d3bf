namespace Garvovex.Printing.Rendering
{
    /// <summary>
    /// A captured frame; pixels are read by x and y through the indexer, or as a whole bitmap via
    /// GetBitmap.
    /// </summary>
    public interface IRenderBrowserPageFrame
    {
        int Width { get; }
        int Height { get; }
        System.Drawing.Color this[int x, int y] { get; }

        /// <summary>
        /// Get the bitmap data of the frame, the caller may use the color function to get the pixels of
        /// the frame or may get the bitmap data and use other graphics APIs to manipulate it or save it.
        /// </summary>
        System.Drawing.Bitmap GetBitmap();
    }
}
