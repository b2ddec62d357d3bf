using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="MapListObject"/>.
    /// </summary>
    public interface IMapListObject : IListObject
    {
        /// <summary>
        /// qExpressions is redeclared with the map expression type, which adds geoType and
        /// projection.
        /// </summary>
        [JsonProperty("qExpressions")]
        IEnumerable<ListObjectExpression> Expressions { get; set; }
    }
}
