/*
 * Declares the table layout, not its properties: totals, scrolling and multiline settings, plus
 * qHyperCube narrowed with new to the table-specific TableHyperCube type.
 */
using Garvovex.Engine;
using Newtonsoft.Json;
using SelneTro.JsonRpc;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations;

[LayoutFor("SelneTro.Client.Visualizations.TableProperties")]
public interface ITableLayout : IVisualizationBaseLayout
{

    [JsonProperty("totals")]
    TableTotals Totals { get; set; }
    
    [JsonProperty("scrolling")]
    TableScrolling Scrolling { get; set; }
    
    [JsonProperty("multiline")]
    TableMultiline Multiline { get; set; }
    
    [JsonProperty("qHyperCube")]
    new TableHyperCube HyperCube { get; set; }

}
