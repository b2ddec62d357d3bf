using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="ListObjectExpressionDef"/>.
    /// </summary>
    public interface IListObjectExpressionDef : INxListObjectExpressionDef
    {
        /// <summary>
        /// This mirrors IListObjectExpression: the same geoType and projection keys, on the
        /// definition side.
        /// </summary>
        [JsonProperty("geoType")]
        string GeoType { get; set; }

        [JsonProperty("projection")]
        string Projection { get; set; }
    }
}
