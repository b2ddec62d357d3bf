/*
 * Stores scatterplot bubble sizing as a single int size under "bubbleSizes" and a sequence of ints
 * under "rangeBubbleSizes".
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="IScatterplotDataPoint" />
    public class ScatterplotDataPoint : AbstractStructure, IScatterplotDataPoint
    {
        public ScatterplotDataPoint()
        {
            Set("bubbleSizes", 5);
            // The range starts as an empty sequence rather than null, so callers can enumerate
            // RangeBubbleSizes before any value is assigned; the single size defaults to 5.
            Set("rangeBubbleSizes", Enumerable.Empty<int>());
        }

        /// <inheritdoc cref="IScatterplotDataPoint.BubbleSizes" />
        [JsonProperty("bubbleSizes")]
        public int BubbleSizes { get { return Get<int>("bubbleSizes"); } set { Set("bubbleSizes", value); } }

        /// <inheritdoc cref="IScatterplotDataPoint.RangeBubbleSizes" />
        [JsonProperty("rangeBubbleSizes")]
        public IEnumerable<int> RangeBubbleSizes { get { return Get<IEnumerable<int>>("rangeBubbleSizes"); } set { Set("rangeBubbleSizes", value); } }
    }
}
