namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing barchart settings for data points.
    /// </summary>
    public class BarchartDataPoint : AbstractStructure, IBarchartDataPoint
    {
        /// <summary>
        /// Gets or sets whether to show lables or not.
        /// </summary>
        [JsonProperty("showLabels")]
        public bool ShowLabels
        {
            get { return Get<bool>("showLabels"); }
            set { Set("showLabels", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BarchartDataPoint"/> class.
        /// </summary>
        public BarchartDataPoint()
        {
            // Labels are off by default, matching the line and combo chart data point defaults.
            Set("showLabels", false);
        }
    }
}
