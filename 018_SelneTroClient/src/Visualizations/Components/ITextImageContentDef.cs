using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <summary>
    /// The members of <see cref="TextImageContentDef"/>.
    /// </summary>
    public interface ITextImageContentDef : IAbstractStructure
    {
        [JsonProperty("id")]
        string Id { get; set; }

        /// <summary>
        /// Differs from TextImageContent only in this Def-typed URL container.
        /// </summary>
        [JsonProperty("url")]
        StaticContentUrlContainerDef Url { get; set; }
    }
}
