using Garvovex.Engine;
using Newtonsoft.Json;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations;

[PropertiesFor("SelneTro.Client.Visualizations.TableLayout")]
public interface ITableProperties : IVisualizationBaseProperties
{
    
    /// <summary>
    /// This hides the base HyperCubeDef with the table definition, keeping the same qHyperCubeDef
    /// key.
    /// </summary>
    [JsonProperty("qHyperCubeDef")]
    new TableHyperCubeDef HyperCubeDef { get; set; }
    
    /// <summary>
    /// Totals, scrolling and multiline appear in both properties and layout, so both sides must
    /// keep the same JSON names.
    /// </summary>
    [JsonProperty("totals")]
    TableTotals Totals { get; set; }
    
    [JsonProperty("scrolling")]
    TableScrolling Scrolling { get; set; }

    [JsonProperty("multiline")]
    TableMultiline Multiline { get; set; }

}

[LayoutFor("SelneTro.Client.Visualizations.TableProperties")]
public interface ITableLayout : IVisualizationBaseLayout
{

    [JsonProperty("totals")]
    TableTotals Totals { get; set; }
    
    [JsonProperty("scrolling")]
    TableScrolling Scrolling { get; set; }
    
    [JsonProperty("multiline")]
    TableMultiline Multiline { get; set; }
    
    /// <summary>
    /// This uses the qHyperCube key of the base layout with the table-typed cube that carries
    /// column widths.
    /// </summary>
    [JsonProperty("qHyperCube")]
    new TableHyperCube HyperCube { get; set; }

}
