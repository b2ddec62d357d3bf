namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="KpiConditionalColoring"/>.
    /// </summary>
    public interface IKpiConditionalColoring : IAbstractStructure
    {
        /// <summary>
        /// The single colour and the segments are kept side by side, and nothing here makes them
        /// exclusive.
        /// </summary>
        [JsonProperty("useConditionalColoring")]
        bool UseConditionalColoring { get; set; }

        [JsonProperty("singleColor")]
        int SingleColor { get; set; }

        [JsonProperty("paletteSingleColor")]
        PaletteObject PaletteSingleColor { get; set; }

        /// <summary>
        /// Segments is a KpiSegmentInfo built from limits, colours and palette colours.
        /// </summary>
        [JsonProperty("segments")]
        KpiSegmentInfo Segments { get; set; }
    }
}
