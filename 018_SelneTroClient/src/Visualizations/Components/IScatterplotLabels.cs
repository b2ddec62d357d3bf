using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="ScatterplotLabels"/>.
    /// </summary>
    public interface IScatterplotLabels : IAbstractStructure
    {
        [JsonProperty("mode")]
        int Mode { get; set; }
    }
}
