/*
 * The gauge value mode, absolute or relative, each tagged with a QixName string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum GaugePropertiesValueMode
    {
        [QixName("absolute")]
        Absolute, [QixName("relative")]
        Relative
    }
}
