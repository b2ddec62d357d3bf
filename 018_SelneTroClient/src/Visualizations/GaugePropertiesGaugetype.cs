/*
 * The gauge type, radial or bar, each tagged with a QixName string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum GaugePropertiesGaugetype
    {
        [QixName("radial")]
        Radial, [QixName("bar")]
        Bar
    }
}
