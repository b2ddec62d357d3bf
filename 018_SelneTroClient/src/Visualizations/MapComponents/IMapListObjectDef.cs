using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="MapListObjectDef"/>.
    /// </summary>
    public interface IMapListObjectDef : IListObjectDef
    {
        /// <summary>
        /// qExpressions is redeclared with the map expression definition type, which adds geoType
        /// and projection.
        /// </summary>
        [JsonProperty("qExpressions")]
        IEnumerable<ListObjectExpressionDef> Expressions { get; set; }
    }
}
