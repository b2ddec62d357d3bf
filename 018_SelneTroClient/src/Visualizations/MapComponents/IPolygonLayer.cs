using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="PolygonLayer"/>.
    /// </summary>
    public interface IPolygonLayer : ILayer
    {
        /// <summary>
        /// This layer takes a map list object definition, not a hypercube as the point and polygon3
        /// layers do.
        /// </summary>
        [JsonProperty("qListObjectDef")]
        MapListObjectDef ListObjectDef { get; set; }
    }
}
