/*
 * Narrows only the measure lists of the base visualization hypercube to waterfall types, so the
 * dimensions are inherited unchanged.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using SelneTro.JsonRpc;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.WaterfallChartHyperCube")]
public interface IWaterfallChartHyperCubeDef : IVisualizationHyperCubeDef
{

    [JsonProperty("qMeasures")]
    new IEnumerable<WaterfallChartHyperCubeMeasureDef> Measures { get; set; }

}

/// <summary>
/// The attribute names WaterfallChartHyperCubeDef as the matching definition type.
/// </summary>
[LayoutFor("SelneTro.Client.Visualizations.WaterfallChartHyperCubeDef")]
public interface IWaterfallChartHyperCube : IVisualizationHyperCube
{
    
    [JsonProperty("qMeasureInfo")]
    new IEnumerable<WaterfallChartHyperCubeMeasureq> MeasureInfo { get; set; }

}
