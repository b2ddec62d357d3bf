/*
 * Holds the treemap label switches auto, headers, overlay, leaves and values as booleans, each
 * stored under a key equal to its property's JSON name and read back with Get<bool>.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITreemapLabels" />
    public class TreemapLabels : AbstractStructure, ITreemapLabels
    {
        public TreemapLabels()
        {
            // Four of the five switches default to true; only the values switch starts false, so
            // it is the one switch that is off in a new instance.
            Set("auto", true);
            Set("headers", true);
            Set("overlay", true);
            Set("leaves", true);
            Set("values", false);
        }

        /// <inheritdoc cref="ITreemapLabels.Auto" />
        [JsonProperty("auto")]
        public bool Auto { get { return Get<bool>("auto"); } set { Set("auto", value); } }

        /// <inheritdoc cref="ITreemapLabels.Headers" />
        [JsonProperty("headers")]
        public bool Headers { get { return Get<bool>("headers"); } set { Set("headers", value); } }

        /// <inheritdoc cref="ITreemapLabels.Overlay" />
        [JsonProperty("overlay")]
        public bool Overlay { get { return Get<bool>("overlay"); } set { Set("overlay", value); } }

        /// <inheritdoc cref="ITreemapLabels.Leaves" />
        [JsonProperty("leaves")]
        public bool Leaves { get { return Get<bool>("leaves"); } set { Set("leaves", value); } }

        /// <inheritdoc cref="ITreemapLabels.Values" />
        [JsonProperty("values")]
        public bool Values { get { return Get<bool>("values"); } set { Set("values", value); } }
    }
}
