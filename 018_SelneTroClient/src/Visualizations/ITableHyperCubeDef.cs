/*
 * Pairs the table hypercube definition with its layout form. The definition side carries dimension
 * and measure definitions, the layout side carries dimension and measure info, and both add column
 * widths.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using SelneTro.JsonRpc;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.TableHyperCube")]
    public interface ITableHyperCubeDef : IVisualizationHyperCubeDef
    {

        [JsonProperty("columnWidths")]
        IEnumerable<int> ColumnWidths { get; set; }
        
        /// <summary>
        /// The new modifier narrows the inherited Dimensions to table dimension definitions and
        /// keeps the qDimensions key.
        /// </summary>
        [JsonProperty("qDimensions")]
        new IEnumerable<TableHyperCubeDimensionDef> Dimensions { get; set; }
        
        [JsonProperty("qMeasures")]
        new IEnumerable<TableHyperCubeMeasureDef> Measures { get; set; }

    }

    [LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeDef")]
    public interface ITableHyperCube : IVisualizationHyperCube
    {

        [JsonProperty("columnWidths")]
        IEnumerable<int> ColumnWidths { get; set; }
        
        [JsonProperty("qDimensionInfo")]
        new IEnumerable<TableHyperCubeDimensionq> DimensionInfo { get; set; }
        
        [JsonProperty("qMeasureInfo")]
        new IEnumerable<TableHyperCubeMeasureq> MeasureInfo { get; set; }

    }


}
