using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="Legend"/>.
    /// </summary>
    public interface ILegend : IAbstractStructure
    {
        [JsonProperty("show")]
        bool Show { get; set; }

        /// <summary>
        /// Dock is an enum type, while Show and ShowTitle are bools.
        /// </summary>
        [JsonProperty("dock")]
        LegendDock Dock { get; set; }

        [JsonProperty("showTitle")]
        bool ShowTitle { get; set; }
    }
}
