/*
 * Holds the scatterplot label mode as an int under the key "mode", with a default of 1.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="IScatterplotLabels" />
    public class ScatterplotLabels : AbstractStructure, IScatterplotLabels
    {
        public ScatterplotLabels()
        {
            // The explicit type argument stores the default as an int, the same type the Mode
            // getter reads back with Get<int>.
            Set<int>("mode", 1);
        }

        /// <inheritdoc cref="IScatterplotLabels.Mode" />
        [JsonProperty("mode")]
        public int Mode { get { return Get<int>("mode"); } set { Set("mode", value); } }
    }
}
