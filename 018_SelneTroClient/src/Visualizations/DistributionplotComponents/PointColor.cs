/*
 * Describes how points in a distribution plot are colored: a fixed color string, an auto flag, a
 * mode, a palette entry, a persistence flag, and options for dimension colors. Every property
 * reads and writes through the inherited Get and Set with the same string as its JSON name. The
 * enum-typed properties keep the chosen member, and the constructor fills all eight properties so
 * none starts unset.
 */
using Newtonsoft.Json;
using Garvovex.Engine;
using SelneTro.Client.Visualizations.Components;


namespace SelneTro.Client.Visualizations.DistributionplotComponents
{
    using m = PointColor;
    public           class PointColor : AbstractStructure, IPointColor
    {
        [JsonProperty("color")]
        public string Color
        {
            get { return Get<string>("color"); }
            set { Set("color", value); }
        }
        [JsonProperty("auto")]
        public bool Auto
        {
            get { return Get<bool>("auto"); }
            set { Set("auto", value); }
        }
        [JsonProperty("mode")]
        public PointColorMode Mode
        {
            get { return Get<PointColorMode>("mode"); }
            set { Set("mode", value); }
        }
        /// <summary>
        /// The palette entry is a nested structure rather than a plain value, so it carries its own
        /// settings.
        /// </summary>
        [JsonProperty("paletteColor")]
        public PaletteObject PaletteColor
        {
            get { return Get<PaletteObject>("paletteColor"); }
            set { Set("paletteColor", value); }
        }
        [JsonProperty("persistent")]
        public bool Persistent
        {
            get { return Get<bool>("persistent"); }
            set { Set("persistent", value); }
        }
        [JsonProperty("useDimColVal")]
        public bool UseDimColVal
        {
            get { return Get<bool>("useDimColVal"); }
            set { Set("useDimColVal", value); }
        }
        [JsonProperty("dimensionScheme")]
        public PointColorDimensionScheme DimensionScheme
        {
            get { return Get<PointColorDimensionScheme>("dimensionScheme"); }
            set { Set("dimensionScheme", value); }
        }
        [JsonProperty("useBaseColors")]
        public PointColorUseBaseColors UseBaseColors
        {
            get { return Get<PointColorUseBaseColors>("useBaseColors"); }
            set { Set("useBaseColors", value); }
        }
        /// <summary>
        /// Defaults are color #4477aa with Auto on, primary mode, not persistent, dimension color
        /// values used, dimension scheme 12 and base colors off. PaletteColor gets a new
        /// PaletteObject per instance, so changing the palette entry of one point color leaves the
        /// others unchanged.
        /// </summary>
        public PointColor()
        {
            this.Color = "#4477aa";
            this.Auto = true;
            this.Mode = PointColorMode.Primary;
            this.PaletteColor = new PaletteObject();
            this.Persistent = false;
            this.UseDimColVal = true;
            this.DimensionScheme = PointColorDimensionScheme.DimensionScheme12;
            this.UseBaseColors = PointColorUseBaseColors.Off;
        }
    }
}
