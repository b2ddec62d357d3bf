using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="ScatterplotDataPoint"/>.
    /// </summary>
    public interface IScatterplotDataPoint : IAbstractStructure
    {
        [JsonProperty("bubbleSizes")]
        int BubbleSizes { get; set; }

        /// <summary>
        /// Unlike BubbleSizes, which is a single int, this is a sequence of ints.
        /// </summary>
        [JsonProperty("rangeBubbleSizes")]
        IEnumerable<int> RangeBubbleSizes { get; set; }
    }
}
