/*
 * Holds a PowerPoint page width and height in points.
 */
namespace Garvovex.Printing.Sense.Core
{
    public class PowerpointSettings
    {
        public float WidthInPoints { get; set; }
        public float HeightInPoints { get; set; }
    }
}
