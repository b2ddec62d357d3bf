/*
 * Describes a background image for a text-and-image object: whether it is used, its URL container,
 * a size mode and a position. The LayoutFor attribute names TextImageBackgroundDef, which carries
 * the same four keys and defaults but holds its URL as a StaticContentUrlContainerDef instead of a
 * StaticContentUrlContainer.
 */
using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Components
{
    /// <inheritdoc cref="ITextImageBackground" />
	[LayoutFor("SelneTro.Client.Visualizations.Components.TextImageBackgroundDef")]
    public class TextImageBackground : AbstractStructure, ITextImageBackground
    {
        public TextImageBackground()
        {
            // A new background is unused, with a new URL container, Auto size and TopLeft
            // position; the Def counterpart sets the same values, so changing a default in only
            // one class leaves the pair different.
            Set("isUsed", false);
            Set("url", new StaticContentUrlContainer());
            Set("size", TextImageBackgroundDefSize.Auto);
            Set("position", TextImageBackgroundDefPosition.TopLeft);
        }

        /// <inheritdoc cref="ITextImageBackground.IsUsed" />
        [JsonProperty("isUsed")]
        public bool IsUsed { get { return Get<bool>("isUsed"); } set { Set("isUsed", value); } }

        /// <inheritdoc cref="ITextImageBackground.Url" />
        [JsonProperty("url")]
        public StaticContentUrlContainer Url { get { return Get<StaticContentUrlContainer>("url"); } set { Set("url", value); } }

        /// <inheritdoc cref="ITextImageBackground.Size" />
        [JsonProperty("size")]
        public TextImageBackgroundDefSize Size { get { return Get<TextImageBackgroundDefSize>("size"); } set { Set("size", value); } }

        /// <inheritdoc cref="ITextImageBackground.Position" />
        [JsonProperty("position")]
        public TextImageBackgroundDefPosition Position { get { return Get<TextImageBackgroundDefPosition>("position"); } set { Set("position", value); } }
    }
}
