using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="Polygon3LayerGeodata"/>.
    /// </summary>
    public interface IPolygon3LayerGeodata : IAbstractStructure
    {
        /// <summary>
        /// This is the second hypercube of a polygon3 layer, apart from the layer's own.
        /// </summary>
        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }
}
