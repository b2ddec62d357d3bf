namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// A class representing the measure axis of a chart.
    /// </summary>
    public class MeasureAxis : AbstractStructure, IMeasureAxis
    {
        /// <summary>
        /// Gets or sets which axis to show.
        /// </summary>
        [JsonProperty("show")]
        public MeasureAxisShow Show
        {
            get { return Get<MeasureAxisShow>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets where to dock the axis.
        /// </summary>
        [JsonProperty("dock")]
        public MeasureAxisDock Dock
        {
            get { return Get<MeasureAxisDock>("dock"); }
            set { Set("dock", value); }
        }

        /// <summary>
        /// Gets or sets the spacing.
        /// </summary>
        [JsonProperty("spacing")]
        public float Spacing
        {
            // Spacing is a float here, unlike the int spacing of GaugeMeasureAxis, so a value such
            // as 0.5 can be held.
            get { return Get<float>("spacing"); }
            set { Set("spacing", value); }
        }

        /// <summary>
        /// Gets or sets whether to auto min max value or to set a custom one.
        /// </summary>
        [JsonProperty("autoMinMax")]
        public bool AutoMinMax
        {
            get { return Get<bool>("autoMinMax"); }
            set { Set("autoMinMax", value); }
        }

        /// <summary>
        /// Gets or sets the min max value.
        /// </summary>
        [JsonProperty("minMax")]
        public MeasureAxisMinMax MinMax
        {
            get { return Get<MeasureAxisMinMax>("minMax"); }
            set { Set("minMax", value); }
        }

        /// <summary>
        /// Gets or sets the min value.
        /// </summary>
        [JsonProperty("min")]
        public ValueExpressionContainer Min
        {
            get { return Get<ValueExpressionContainer>("min"); }
            set { Set("min", value); }
        }

        /// <summary>
        /// Gets or sets the max value.
        /// </summary>
        [JsonProperty("max")]
        public ValueExpressionContainer Max
        {
            get { return Get<ValueExpressionContainer>("max"); }
            set { Set("max", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MeasureAxis"/> class.
        /// </summary>
        public MeasureAxis()
        {
            // Every axis part is shown by default, docked near, with spacing 1.
            Set("show", MeasureAxisShow.All);
            Set("dock", MeasureAxisDock.Near);
            Set("spacing", 1f);
            Set("autoMinMax", true);
            // MinMax starts at Min while AutoMinMax is on, so both settings have a value on a new
            // axis.
            Set("minMax", MeasureAxisMinMax.Min);
            // The custom range is preset to 0 through 10, the same as ColorMode's measure range,
            // with new containers per instance.
            Set("min", new ValueExpressionContainer(0));
            Set("max", new ValueExpressionContainer(10));
        }
    }
}
