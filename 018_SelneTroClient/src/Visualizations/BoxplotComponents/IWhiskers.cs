using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.BoxplotComponents
{
    /// <summary>
    /// The members of <see cref="Whiskers"/>.
    /// </summary>
    public interface IWhiskers : IAbstractStructure
    {
        [JsonProperty("show")]
        bool Show { get; set; }
    }
}
