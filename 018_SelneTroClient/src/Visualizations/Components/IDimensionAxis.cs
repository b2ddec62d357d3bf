using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="DimensionAxis"/>.
    /// </summary>
    public interface IDimensionAxis : IAbstractStructure
    {
        /// <summary>
        /// Show is an enum type here, unlike the bool show flags of the other components.
        /// </summary>
        [JsonProperty("show")]
        DimensionAxisShow Show { get; set; }

        [JsonProperty("label")]
        DimensionAxisLabel Label { get; set; }

        [JsonProperty("dock")]
        DimensionAxisDock Dock { get; set; }

        /// <summary>
        /// ContinuousAuto is a plain bool beside the three enum settings.
        /// </summary>
        [JsonProperty("continuousAuto")]
        bool ContinuousAuto { get; set; }
    }
}
