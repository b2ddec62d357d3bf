/*
 * Holds the output width, height and DPI as plain settable integers.
 */
namespace Garvovex.Printing.Sense.Core.Producer
{
    public class OutputSettings
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int DPI { get; set; }
    }
}
