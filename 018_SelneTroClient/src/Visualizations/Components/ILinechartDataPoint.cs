namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="LinechartDataPoint"/>.
    /// </summary>
    public interface ILinechartDataPoint : IAbstractStructure
    {
        /// <summary>
        /// Show and ShowLabels are independent bools.
        /// </summary>
        [JsonProperty("show")]
        bool Show { get; set; }

        [JsonProperty("showLabels")]
        bool ShowLabels { get; set; }
    }
}
