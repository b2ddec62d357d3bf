using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="ScatterplotReferenceLines"/>.
    /// </summary>
    public interface IScatterplotReferenceLines : IAbstractStructure
    {
        /// <summary>
        /// X and Y lines are kept in two separate sequences under refLinesX and refLinesY.
        /// </summary>
        [JsonProperty("refLinesX")]
        IEnumerable<ReferenceLine> RefLinesX { get; set; }

        [JsonProperty("refLinesY")]
        IEnumerable<ReferenceLine> RefLinesY { get; set; }
    }
}
