namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="KpiColorsItem"/>.
    /// </summary>
    public interface IKpiColorsItem : IAbstractStructure
    {
        /// <summary>
        /// Color is an int, and Icon is a free string with no check here.
        /// </summary>
        [JsonProperty("color")]
        int Color { get; set; }

        [JsonProperty("icon")]
        string Icon { get; set; }
    }
}
