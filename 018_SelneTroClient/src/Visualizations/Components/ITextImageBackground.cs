using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TextImageBackground"/>.
    /// </summary>
    public interface ITextImageBackground : IAbstractStructure
    {
        [JsonProperty("isUsed")]
        bool IsUsed { get; set; }

        /// <summary>
        /// Uses StaticContentUrlContainer, while TextImageBackgroundDef uses the Def variant; the
        /// size and position enums are shared.
        /// </summary>
        [JsonProperty("url")]
        StaticContentUrlContainer Url { get; set; }

        [JsonProperty("size")]
        TextImageBackgroundDefSize Size { get; set; }

        [JsonProperty("position")]
        TextImageBackgroundDefPosition Position { get; set; }
    }
}
