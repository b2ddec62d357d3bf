/*
 * The gauge orientation, vertical or horizontal, each tagged with a QixName string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum GaugePropertiesOrientation
    {
        [QixName("vertical")]
        Vertical, [QixName("horizontal")]
        Horizontal
    }
}
