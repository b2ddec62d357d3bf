namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing kpi settings for conditional coloring.
    /// </summary>
    public class KpiConditionalColoring : AbstractStructure, IKpiConditionalColoring
    {
        /// <summary>
        /// Gets or sets whether to use conditional coloring.
        /// </summary>
        [JsonProperty("useConditionalColoring")]
        public bool UseConditionalColoring
        {
            get { return Get<bool>("useConditionalColoring"); }
            set { Set("useConditionalColoring", value); }
        }

        /// <summary>
        /// Gets or sets the single color.
        /// </summary>
        [JsonProperty("singleColor")]
        public int SingleColor
        {
            get { return Get<int>("singleColor"); }
            set { Set("singleColor", value); }
        }

        /// <summary>
        /// Gets or sets the single color in a palette.
        /// </summary>
        [JsonProperty("paletteSingleColor")]
        public PaletteObject PaletteSingleColor
        {
            get { return Get<PaletteObject>("paletteSingleColor"); }
            set { Set("paletteSingleColor", value); }
        }

        /// <summary>
        /// Gets or sets the segment info.
        /// </summary>
        [JsonProperty("segments")]
        public KpiSegmentInfo Segments
        {
            get { return Get<KpiSegmentInfo>("segments"); }
            set { Set("segments", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiConditionalColoring"/> class.
        /// </summary>
        public KpiConditionalColoring()
        {
            // Conditional coloring is off by default.
            Set("useConditionalColoring", false);
            Set("singleColor", 3);
            // Each instance builds its own PaletteObject.
            Set("paletteSingleColor", new PaletteObject());
            // The segments object is built even with conditional coloring off, so Segments is not
            // null on a new instance and its three sequences start empty.
            Set("segments", new KpiSegmentInfo());
        }
    }
}
