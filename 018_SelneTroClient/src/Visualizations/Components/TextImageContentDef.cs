/*
 * Defines the properties for text-and-image content, an id and a URL definition, and names
 * TextImageContent as its counterpart through PropertiesFor.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITextImageContentDef" />
	[PropertiesFor("SelneTro.Client.Visualizations.Components.TextImageContent")]
    public class TextImageContentDef : AbstractStructure, ITextImageContentDef
    {
        public TextImageContentDef()
        {
            // As in TextImageContent, only the URL is set at construction, here as a
            // StaticContentUrlContainerDef, and id gets no default.
            Set("url", new StaticContentUrlContainerDef());
        }

        /// <inheritdoc cref="ITextImageContentDef.Id" />
        [JsonProperty("id")]
        public string Id { get { return Get<string>("id"); } set { Set("id", value); } }

        /// <inheritdoc cref="ITextImageContentDef.Url" />
        [JsonProperty("url")]
        public StaticContentUrlContainerDef Url { get { return Get<StaticContentUrlContainerDef>("url"); } set { Set("url", value); } }
    }
}
