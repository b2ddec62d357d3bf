/*
 * The kinds of combo chart series, bar, line or marker, each tagged with a QixName string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum CombochartSeriesType
    {
        [QixName("bar")]
        Bar, [QixName("line")]
        Line, [QixName("marker")]
        Marker
    }
}
