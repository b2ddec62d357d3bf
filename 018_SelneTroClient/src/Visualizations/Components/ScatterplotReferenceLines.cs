/*
 * Keeps two sequences of ReferenceLine, one for the x axis under "refLinesX" and one for the y
 * axis under "refLinesY", read and assigned through the matching properties.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using System.Collections.Generic;
using System.Linq;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="IScatterplotReferenceLines" />
    public class ScatterplotReferenceLines : AbstractStructure, IScatterplotReferenceLines
    {
        public ScatterplotReferenceLines()
        {
            // Both lists start empty rather than null, so a new instance can be enumerated right
            // away; setting a property stores the new sequence under the same key.
            Set("refLinesX", Enumerable.Empty<ReferenceLine>());
            Set("refLinesY", Enumerable.Empty<ReferenceLine>());
        }

        /// <inheritdoc cref="IScatterplotReferenceLines.RefLinesX" />
        [JsonProperty("refLinesX")]
        public IEnumerable<ReferenceLine> RefLinesX { get { return Get<IEnumerable<ReferenceLine>>("refLinesX"); } set { Set("refLinesX", value); } }

        /// <inheritdoc cref="IScatterplotReferenceLines.RefLinesY" />
        [JsonProperty("refLinesY")]
        public IEnumerable<ReferenceLine> RefLinesY { get { return Get<IEnumerable<ReferenceLine>>("refLinesY"); } set { Set("refLinesY", value); } }
    }
}
