/*
 * Adds text alignment and representation settings to both the definition and layout forms of a
 * table dimension, using the same JSON keys on each side.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.JsonRpc;

namespace SelneTro.Client.Visualizations
{
    [PropertiesFor("SelneTro.Client.Visualizations.TableHyperCubeDimensionq")]
    public interface ITableHyperCubeDimensionqDef : IHyperCubeDimensionqDef
    {

        [JsonProperty("textAlign")]
        TextAlignDimension TextAlign { get; set; }
        
        [JsonProperty("representation")]
        RepresentationDimension Representation { get; set; }

    }
    /// <summary>
    /// Mirrors the definition above member for member, under the same keys.
    /// </summary>
    [LayoutFor("SelneTro.Client.Visualizations.TableHyperCubeDimensionqDef")]
    public interface ITableHyperCubeDimensionq : IHyperCubeDimensionq
    {
        
        [JsonProperty("textAlign")]
        TextAlignDimension TextAlign { get; set; }
        
        [JsonProperty("representation")]
        RepresentationDimension Representation { get; set; }

    }


}
