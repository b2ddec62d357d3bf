namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="GaugeSegmentInfo"/>.
    /// </summary>
    public interface IGaugeSegmentInfo : IAbstractStructure
    {
        /// <summary>
        /// Limits, Colors and PaletteColors are separate sequences, and the types do not tie their
        /// lengths or order together.
        /// </summary>
        [JsonProperty("limits")]
        IEnumerable<GaugeSegmentInfoLimits> Limits { get; set; }

        [JsonProperty("colors")]
        IEnumerable<GaugeSegmentInfoColors> Colors { get; set; }

        [JsonProperty("paletteColors")]
        IEnumerable<PaletteObject> PaletteColors { get; set; }
    }
}
