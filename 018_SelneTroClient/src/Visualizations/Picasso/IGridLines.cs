using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Picasso
{
    /// <summary>
    /// The members of <see cref="GridLines"/>.
    /// </summary>
    public interface IGridLines : IAbstractStructure
    {
        [JsonProperty("auto")]
        bool Auto { get; set; }

        [JsonProperty("spacing")]
        int Spacing { get; set; }
    }
}
