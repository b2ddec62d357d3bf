using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="Polygon3LayerGeodataDef"/>.
    /// </summary>
    public interface IPolygon3LayerGeodataDef : IAbstractStructure
    {
        /// <summary>
        /// This is the definition of the geodata hypercube, apart from the layer's own
        /// qHyperCubeDef.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }
    }
}
