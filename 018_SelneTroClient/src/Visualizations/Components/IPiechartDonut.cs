namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="PiechartDonut"/>.
    /// </summary>
    public interface IPiechartDonut : IAbstractStructure
    {
        [JsonProperty("showAsDonut")]
        bool ShowAsDonut { get; set; }
    }
}
