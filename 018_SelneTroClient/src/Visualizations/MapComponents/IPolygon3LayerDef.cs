using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="Polygon3LayerDef"/>.
    /// </summary>
    public interface IPolygon3LayerDef : ILayer
    {
        /// <summary>
        /// This mirrors IPolygon3Layer: one qHyperCubeDef here and another inside Geodata.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("geodata")]
        Polygon3LayerGeodataDef Geodata { get; set; }

        [JsonProperty("measureDef")]
        string MeasureDef { get; set; }

        [JsonProperty("showExcluded")]
        bool ShowExcluded { get; set; }
    }
}
