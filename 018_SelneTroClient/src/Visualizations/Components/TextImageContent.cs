/*
 * Describes the content of a text-and-image object as an id string and a URL container, paired
 * through LayoutFor with TextImageContentDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITextImageContent" />
	[LayoutFor("SelneTro.Client.Visualizations.Components.TextImageContentDef")]
    public class TextImageContent : AbstractStructure, ITextImageContent
    {
        public TextImageContent()
        {
            // Only the url key gets a default here; the id key is not set by the constructor.
            Set("url", new StaticContentUrlContainer());
        }

        /// <inheritdoc cref="ITextImageContent.Id" />
        [JsonProperty("id")]
        public string Id { get { return Get<string>("id"); } set { Set("id", value); } }

        /// <inheritdoc cref="ITextImageContent.Url" />
        [JsonProperty("url")]
        public StaticContentUrlContainer Url { get { return Get<StaticContentUrlContainer>("url"); } set { Set("url", value); } }
    }
}
