namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="GaugeSegmentInfoColors"/>.
    /// </summary>
    public interface IGaugeSegmentInfoColors : IAbstractStructure
    {
        /// <summary>
        /// Color is an int here, whereas KpiPaletteColorsItem stores its colour as a string.
        /// </summary>
        [JsonProperty("color")]
        int Color { get; set; }
    }
}
