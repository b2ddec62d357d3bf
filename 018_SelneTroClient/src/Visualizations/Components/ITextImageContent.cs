using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TextImageContent"/>.
    /// </summary>
    public interface ITextImageContent : IAbstractStructure
    {
        [JsonProperty("id")]
        string Id { get; set; }

        /// <summary>
        /// Pairs with TextImageContentDef, which holds a StaticContentUrlContainerDef instead.
        /// </summary>
        [JsonProperty("url")]
        StaticContentUrlContainer Url { get; set; }
    }
}
