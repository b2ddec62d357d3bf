using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TextImageBackgroundDef"/>.
    /// </summary>
    public interface ITextImageBackgroundDef : IAbstractStructure
    {
        [JsonProperty("isUsed")]
        bool IsUsed { get; set; }

        /// <summary>
        /// The one member that differs from TextImageBackground: the URL is a
        /// StaticContentUrlContainerDef, while size and position match.
        /// </summary>
        [JsonProperty("url")]
        StaticContentUrlContainerDef Url { get; set; }

        [JsonProperty("size")]
        TextImageBackgroundDefSize Size { get; set; }

        [JsonProperty("position")]
        TextImageBackgroundDefPosition Position { get; set; }
    }
}
