/*
 * Gives each waterfall measure a subtotal setting and a value type, on both the definition and
 * layout forms, under the same keys.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasureq")]
    public interface IWaterfallChartHyperCubeMeasureqDef : IHyperCubeMeasureqDef
    {
        
        [JsonProperty("subtotal")]
        SubtotalMeasure Subtotal { get; set; }
        
        [JsonProperty("valueType")]
        ValueTypeMeasure ValueType { get; set; }

    }
    /// <summary>
    /// Layout twin of the definition above, member for member.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasureqDef")]
    public interface IWaterfallChartHyperCubeMeasureq : IHyperCubeMeasureq
    {
        
        [JsonProperty("subtotal")]
        SubtotalMeasure Subtotal { get; set; }
        
        [JsonProperty("valueType")]
        ValueTypeMeasure ValueType { get; set; }

    }

}
