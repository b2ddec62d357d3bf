/*
 * Adds a measure text alignment setting to both the definition and layout forms of a table
 * measure, each serialized under textAlign.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.TableHyperCubeMeasureq")]
    public interface ITableHyperCubeMeasureqDef : IHyperCubeMeasureqDef
    {
        
        [JsonProperty("textAlign")]
        TextAlignMeasure TextAlign { get; set; }

    }
    /// <summary>
    /// Layout twin of the definition above.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeMeasureqDef")]
    public interface ITableHyperCubeMeasureq : IHyperCubeMeasureq
    {
        
        [JsonProperty("textAlign")]
        TextAlignMeasure TextAlign { get; set; }

    }

}
