namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing the colormode of a chart.
    /// </summary>
    public class ColorMode : AbstractStructure, IColorMode
    {
        /// <summary>
        /// Gets or sets whether to use auto color.
        /// </summary>
        [JsonProperty("auto")]
        public bool Auto
        {
            // Each property reads and writes the value stored under its JSON name, so the key
            // passed to Get and Set must stay identical to the JsonProperty name, as it is in
            // every property here.
            get { return Get<bool>("auto"); }
            set { Set("auto", value); }
        }

        /// <summary>
        /// Gets or sets the color mode.
        /// </summary>
        [JsonProperty("mode")]
        public ColorModeMode Mode
        {
            get { return Get<ColorModeMode>("mode"); }
            set { Set("mode", value); }
        }

        /// <summary>
        /// Gets or sets a specific color.
        /// </summary>
        [JsonProperty("singleColor")]
        public int SingleColor
        {
            get { return Get<int>("singleColor"); }
            set { Set("singleColor", value); }
        }

        /// <summary>
        /// Gets or sets a specific color in a palette.
        /// </summary>
        [JsonProperty("paletteColor")]
        public PaletteObject PaletteColor
        {
            get { return Get<PaletteObject>("paletteColor"); }
            set { Set("paletteColor", value); }
        }

        /// <summary>
        /// Gets or sets whether the set color mode is persistent or not.
        /// </summary>
        [JsonProperty("persistent")]
        public bool Persistent
        {
            get { return Get<bool>("persistent"); }
            set { Set("persistent", value); }
        }

        /// <summary>
        /// Gets or sets whether to use the dimension colors or not.
        /// </summary>
        [JsonProperty("useDimColVal")]
        public bool UseDimColVal
        {
            get { return Get<bool>("useDimColVal"); }
            set { Set("useDimColVal", value); }
        }

        /// <summary>
        /// Gets or sets the label of the expression.
        /// </summary>
        [JsonProperty("expressionLabel")]
        public string ExpressionLabel
        {
            get { return Get<string>("expressionLabel"); }
            set { Set("expressionLabel", value); }
        }

        /// <summary>
        /// Gets or sets if the expression is a color expression.
        /// </summary>
        [JsonProperty("expressionIsColor")]
        public bool ExpressionIsColor
        {
            get { return Get<bool>("expressionIsColor"); }
            set { Set("expressionIsColor", value); }
        }

        /// <summary>
        /// Gets or sets the measure scheme.
        /// </summary>
        [JsonProperty("measureScheme")]
        public ColorModeMeasureScheme MeasureScheme
        {
            get { return Get<ColorModeMeasureScheme>("measureScheme"); }
            set { Set("measureScheme", value); }
        }

        /// <summary>
        /// Gets or sets whether to reverse the coloring.
        /// </summary>
        [JsonProperty("reverseScheme")]
        public bool ReverseScheme
        {
            get { return Get<bool>("reverseScheme"); }
            set { Set("reverseScheme", value); }
        }

        /// <summary>
        /// Gets or sets the dimension scheme.
        /// </summary>
        [JsonProperty("dimensionScheme")]
        public ColorModeDimensionScheme DimensionScheme
        {
            get { return Get<ColorModeDimensionScheme>("dimensionScheme"); }
            set { Set("dimensionScheme", value); }
        }

        /// <summary>
        /// Gets or sets whether to use auto min max or set a custom min max.
        /// </summary>
        [JsonProperty("autoMinMax")]
        public bool AutoMinMax
        {
            get { return Get<bool>("autoMinMax"); }
            set { Set("autoMinMax", value); }
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        [JsonProperty("measureMin")]
        public ValueExpressionContainer MeasureMin
        {
            get { return Get<ValueExpressionContainer>("measureMin"); }
            set { Set("measureMin", value); }
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        [JsonProperty("measureMax")]
        public ValueExpressionContainer MeasureMax
        {
            get { return Get<ValueExpressionContainer>("measureMax"); }
            set { Set("measureMax", value); }
        }

        /// <summary>
        /// Gets or sets whether to use base colors.
        /// </summary>
        [JsonProperty("useBaseColors")]
        public ColorModeUseBaseColors UseBaseColors
        {
            get { return Get<ColorModeUseBaseColors>("useBaseColors"); }
            set { Set("useBaseColors", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ColorMode"/> class.
        /// </summary>
        public ColorMode()
        {
            // The constructor writes every key, so a new ColorMode carries a full set of values
            // before any property is assigned.
            Set("auto", true);
            Set("mode", ColorModeMode.Primary);
            // SingleColor starts at 3, the same default as ReferenceLine.Color,
            // GaugeSegmentInfoColors.Color and KpiConditionalColoring.SingleColor.
            Set("singleColor", 3);
            // Each instance builds its own PaletteObject, so two ColorMode objects never share one
            // palette object.
            Set("paletteColor", new PaletteObject());
            Set("persistent", false);
            Set("useDimColVal", true);
            // The label starts as an empty string rather than null.
            Set("expressionLabel", "");
            Set("expressionIsColor", true);
            Set("measureScheme", ColorModeMeasureScheme.Sg);
            Set("reverseScheme", false);
            Set("dimensionScheme", ColorModeDimensionScheme.DimensionScheme12);
            // AutoMinMax is on, and the custom range below is preset to 0 through 10, so min
            // starts below max; keep that order if these defaults change.
            Set("autoMinMax", true);
            // Min and max get separate containers, created anew for every ColorMode instance.
            Set("measureMin", new ValueExpressionContainer(0));
            Set("measureMax", new ValueExpressionContainer(10));
            Set("useBaseColors", ColorModeUseBaseColors.Off);
        }
    }
}
