using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TableScrolling"/>.
    /// </summary>
    public interface ITableScrolling : IAbstractStructure
    {
        [JsonProperty("keepFirstColumnInView")]
        bool KeepFirstColumnInView { get; set; }
    }
}
