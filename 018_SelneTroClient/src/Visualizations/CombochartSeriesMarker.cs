/*
 * The marker shapes for a combo chart series, each tagged with its lowercase QixName string.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    public enum CombochartSeriesMarker
    {
        [QixName("circle")]
        Circle, [QixName("rect")]
        Rect, [QixName("diamond")]
        Diamond, [QixName("triangle")]
        Triangle, [QixName("line")]
        Line
    }
}
