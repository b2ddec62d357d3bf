/*
 * Base hypercube pair for visualizations. The definition side lists dimension and measure
 * definitions, the layout side lists dimension and measure info, and both carry a layout-exclude
 * structure and a custom error message. The table and waterfall hypercubes derive from these and
 * narrow the lists with new.
 */
using Newtonsoft.Json;

namespace SelneTro.Client.Visualizations;
using SelneTro.JsonRpc;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;
using System.Collections.Generic;

// HyperCube definition for visualization objects

[PropertiesFor("SelneTro.Client.Visualizations.VisualizationHyperCube")]
public interface IVisualizationHyperCubeDef : IHyperCubeDef
{

    [JsonProperty("qDimensions")]
    IEnumerable<HyperCubeDimensionDef> Dimensions { get; set; }
    
    [JsonProperty("qMeasures")]
    IEnumerable<HyperCubeMeasureDef> Measures { get; set; }
    
    [JsonProperty("qLayoutExclude")]
    AbstractStructure LayoutExclude { get; set; }
    
    [JsonProperty("customErrorMessage")]
    CustomErrorMessage CustomErrorMessage { get; set; }

}

[LayoutFor("SelneTro.Client.Visualizations.VisualizationHyperCubeDef")]
public interface IVisualizationHyperCube : IHyperCube
{

    [JsonProperty("qLayoutExclude")]
    AbstractStructure LayoutExclude { get; set; }
    
    [JsonProperty("customErrorMessage")]
    CustomErrorMessage CustomErrorMessage { get; set; }
    
    /// <summary>
    /// The table cube replaces this list with TableHyperCubeDimensionq entries.
    /// </summary>
    [JsonProperty("qDimensionInfo")]
    IEnumerable<HyperCubeDimensionq> DimensionInfo { get; set; }
    
    [JsonProperty("qMeasureInfo")]
    IEnumerable<HyperCubeMeasureq> MeasureInfo { get; set; }

}
