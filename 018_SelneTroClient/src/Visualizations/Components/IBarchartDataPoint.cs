namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="BarchartDataPoint"/>.
    /// </summary>
    public interface IBarchartDataPoint : IAbstractStructure
    {
        [JsonProperty("showLabels")]
        bool ShowLabels { get; set; }
    }
}
