namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="KpiPaletteColorsItem"/>.
    /// </summary>
    public interface IKpiPaletteColorsItem : IAbstractStructure
    {
        /// <summary>
        /// Color is a string here and Index an int; nothing here checks the index against a
        /// palette.
        /// </summary>
        [JsonProperty("color")]
        string Color { get; set; }

        [JsonProperty("index")]
        int Index { get; set; }

        [JsonProperty("icon")]
        string Icon { get; set; }
    }
}
