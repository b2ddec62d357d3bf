/*
 * Defines the properties of a text-and-image background: a used flag, a URL definition, a size
 * mode and a position, each under a string key. The PropertiesFor attribute names
 * TextImageBackground, whose LayoutFor attribute names this class in return. The two share key
 * names and JSON names and differ only in the URL type, which here is
 * StaticContentUrlContainerDef.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITextImageBackgroundDef" />
	[PropertiesFor("SelneTro.Client.Visualizations.Components.TextImageBackground")]
    public class TextImageBackgroundDef : AbstractStructure, ITextImageBackgroundDef
    {
        public TextImageBackgroundDef()
        {
            Set("isUsed", false);
            // Defaults mirror TextImageBackground: not used, a new URL definition, Auto size and
            // TopLeft position.
            Set("url", new StaticContentUrlContainerDef());
            Set("size", TextImageBackgroundDefSize.Auto);
            Set("position", TextImageBackgroundDefPosition.TopLeft);
        }

        /// <inheritdoc cref="ITextImageBackgroundDef.IsUsed" />
        [JsonProperty("isUsed")]
        public bool IsUsed { get { return Get<bool>("isUsed"); } set { Set("isUsed", value); } }

        /// <inheritdoc cref="ITextImageBackgroundDef.Url" />
        [JsonProperty("url")]
        public StaticContentUrlContainerDef Url { get { return Get<StaticContentUrlContainerDef>("url"); } set { Set("url", value); } }

        /// <inheritdoc cref="ITextImageBackgroundDef.Size" />
        [JsonProperty("size")]
        public TextImageBackgroundDefSize Size { get { return Get<TextImageBackgroundDefSize>("size"); } set { Set("size", value); } }

        /// <inheritdoc cref="ITextImageBackgroundDef.Position" />
        [JsonProperty("position")]
        public TextImageBackgroundDefPosition Position { get { return Get<TextImageBackgroundDefPosition>("position"); } set { Set("position", value); } }
    }
}
