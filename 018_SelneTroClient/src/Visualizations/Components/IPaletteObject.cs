using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="PaletteObject"/>.
    /// </summary>
    public interface IPaletteObject : IAbstractStructure
    {
        [JsonProperty("index")]
        int Index { get; set; }

        [JsonProperty("color")]
        string Color { get; set; }
    }
}
