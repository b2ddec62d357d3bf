namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="KpiSegmentInfo"/>.
    /// </summary>
    public interface IKpiSegmentInfo : IAbstractStructure
    {
        /// <summary>
        /// The three sequences are independent, and the types do not tie their lengths together.
        /// </summary>
        [JsonProperty("limits")]
        IEnumerable<KpiLimitsItem> Limits { get; set; }

        [JsonProperty("colors")]
        IEnumerable<KpiColorsItem> Colors { get; set; }

        [JsonProperty("paletteColors")]
        IEnumerable<KpiPaletteColorsItem> PaletteColors { get; set; }
    }
}
