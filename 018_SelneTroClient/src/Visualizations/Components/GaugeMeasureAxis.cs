namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing measure axis settings.
    /// </summary>
    public class GaugeMeasureAxis : AbstractStructure, IGaugeMeasureAxis
    {
        /// <summary>
        /// Gets or sets the min position of the axis.
        /// </summary>
        [JsonProperty("min")]
        public ValueExpressionContainer Min
        {
            get { return Get<ValueExpressionContainer>("min"); }
            set { Set("min", value); }
        }

        /// <summary>
        /// Gets or sets the max position of the axis.
        /// </summary>
        [JsonProperty("max")]
        public ValueExpressionContainer Max
        {
            get { return Get<ValueExpressionContainer>("max"); }
            set { Set("max", value); }
        }

        /// <summary>
        /// Gets or sets whether to render any boundary.
        /// </summary>
        [JsonProperty("show")]
        public GaugeMeasureAxisShow Show
        {
            get { return Get<GaugeMeasureAxisShow>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets the spacing between the axis and the chart.
        /// </summary>
        [JsonProperty("spacing")]
        public int Spacing
        {
            // Spacing is an int here, unlike the float spacing of MeasureAxis.
            get { return Get<int>("spacing"); }
            set { Set("spacing", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GaugeMeasureAxis"/> class.
        /// </summary>
        public GaugeMeasureAxis()
        {
            // The default range is 0 to 100, ten times the 0 to 10 range of MeasureAxis and
            // ColorMode; each instance gets its own containers.
            Set("min", new ValueExpressionContainer(0));
            Set("max", new ValueExpressionContainer(100));
            // All boundaries render by default, with spacing 1.
            Set("show", GaugeMeasureAxisShow.All);
            Set("spacing", 1);
        }
    }
}
