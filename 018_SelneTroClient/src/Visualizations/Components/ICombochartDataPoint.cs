namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="CombochartDataPoint"/>.
    /// </summary>
    public interface ICombochartDataPoint : IAbstractStructure
    {
        /// <summary>
        /// Show, ShowLineLabels and ShowBarLabels are independent bools.
        /// </summary>
        [JsonProperty("show")]
        bool Show { get; set; }

        /// <summary>
        /// Line and bar labels have separate keys.
        /// </summary>
        [JsonProperty("showLineLabels")]
        bool ShowLineLabels { get; set; }

        [JsonProperty("showBarLabels")]
        bool ShowBarLabels { get; set; }
    }
}
