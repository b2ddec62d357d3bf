using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;

namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    /// <summary>
    /// The members of <see cref="PointColor"/>.
    /// </summary>
    public interface IPointColor : IAbstractStructure
    {
        [JsonProperty("color")]
        string Color { get; set; }

        [JsonProperty("auto")]
        bool Auto { get; set; }

        [JsonProperty("mode")]
        PointColorMode Mode { get; set; }

        /// <summary>
        /// PaletteColor is a PaletteObject beside the plain string Color above; each is written
        /// under its own key.
        /// </summary>
        [JsonProperty("paletteColor")]
        PaletteObject PaletteColor { get; set; }

        [JsonProperty("persistent")]
        bool Persistent { get; set; }

        [JsonProperty("useDimColVal")]
        bool UseDimColVal { get; set; }

        [JsonProperty("dimensionScheme")]
        PointColorDimensionScheme DimensionScheme { get; set; }

        /// <summary>
        /// PointColorUseBaseColors names only Off, written to the JSON as "off".
        /// </summary>
        [JsonProperty("useBaseColors")]
        PointColorUseBaseColors UseBaseColors { get; set; }
    }
}
