using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="Polygon3Layer"/>.
    /// </summary>
    public interface IPolygon3Layer : ILayer
    {
        [JsonProperty("geodata")]
        Polygon3LayerGeodata Geodata { get; set; }

        /// <summary>
        /// measureDef is a plain string here, not a measure structure.
        /// </summary>
        [JsonProperty("measureDef")]
        string MeasureDef { get; set; }

        [JsonProperty("showExcluded")]
        bool ShowExcluded { get; set; }

        /// <summary>
        /// This layer has two hypercubes: this one, and another inside Geodata, each under its own
        /// qHyperCube key.
        /// </summary>
        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }
}
