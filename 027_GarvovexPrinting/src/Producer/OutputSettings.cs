/*
 * Integer width, height and DPI for produced output.
 */
namespace Garvovex.Printing.Producer
{
    public class OutputSettings
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int DPI { set; get; }
    }
}
