using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TreemapLabels"/>.
    /// </summary>
    public interface ITreemapLabels : IAbstractStructure
    {
        /// <summary>
        /// Auto sits beside four per-part flags; each is a separate bool under its own key.
        /// </summary>
        [JsonProperty("auto")]
        bool Auto { get; set; }

        [JsonProperty("headers")]
        bool Headers { get; set; }

        [JsonProperty("overlay")]
        bool Overlay { get; set; }

        [JsonProperty("leaves")]
        bool Leaves { get; set; }

        [JsonProperty("values")]
        bool Values { get; set; }
    }
}
