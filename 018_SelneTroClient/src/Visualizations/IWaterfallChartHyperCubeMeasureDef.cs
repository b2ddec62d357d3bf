/*
 * Waterfall measure definition whose qDef is narrowed, via new, to the waterfall-specific
 * WaterfallChartHyperCubeMeasureqDef type.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeMeasure")]
public interface IWaterfallChartHyperCubeMeasureDef : IHyperCubeMeasureDef
{

    [JsonProperty("qDef")]
    new WaterfallChartHyperCubeMeasureqDef Def { get; set; }

}
