namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="ColorMode"/>.
    /// </summary>
    public interface IColorMode : IAbstractStructure
    {
        /// <summary>
        /// Auto and Mode sit side by side as separate keys, and nothing here enforces a link
        /// between them.
        /// </summary>
        [JsonProperty("auto")]
        bool Auto { get; set; }

        [JsonProperty("mode")]
        ColorModeMode Mode { get; set; }

        /// <summary>
        /// SingleColor is an int, while PaletteColor holds a PaletteObject under a separate key.
        /// </summary>
        [JsonProperty("singleColor")]
        int SingleColor { get; set; }

        [JsonProperty("paletteColor")]
        PaletteObject PaletteColor { get; set; }

        [JsonProperty("persistent")]
        bool Persistent { get; set; }

        [JsonProperty("useDimColVal")]
        bool UseDimColVal { get; set; }

        [JsonProperty("expressionLabel")]
        string ExpressionLabel { get; set; }

        [JsonProperty("expressionIsColor")]
        bool ExpressionIsColor { get; set; }

        /// <summary>
        /// MeasureScheme and DimensionScheme each have one member, written as "sg" and
        /// "dimensionScheme12".
        /// </summary>
        [JsonProperty("measureScheme")]
        ColorModeMeasureScheme MeasureScheme { get; set; }

        [JsonProperty("reverseScheme")]
        bool ReverseScheme { get; set; }

        [JsonProperty("dimensionScheme")]
        ColorModeDimensionScheme DimensionScheme { get; set; }

        /// <summary>
        /// MeasureMin and MeasureMax are value expressions rather than fixed numbers, and nothing
        /// here keeps Min below Max.
        /// </summary>
        [JsonProperty("autoMinMax")]
        bool AutoMinMax { get; set; }

        [JsonProperty("measureMin")]
        ValueExpressionContainer MeasureMin { get; set; }

        [JsonProperty("measureMax")]
        ValueExpressionContainer MeasureMax { get; set; }

        /// <summary>
        /// UseBaseColors is an enum, not a bool; its only member is Off.
        /// </summary>
        [JsonProperty("useBaseColors")]
        ColorModeUseBaseColors UseBaseColors { get; set; }
    }
}
