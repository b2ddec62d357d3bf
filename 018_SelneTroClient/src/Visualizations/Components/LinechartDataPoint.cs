namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing linechart settings for data points.
    /// </summary>
    public class LinechartDataPoint : AbstractStructure, ILinechartDataPoint
    {
        /// <summary>
        /// Gets or sets whether to show the points or not.
        /// </summary>
        [JsonProperty("show")]
        public bool Show
        {
            // Points and their labels are two separate flags.
            get { return Get<bool>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets whether to show the lables or not.
        /// </summary>
        [JsonProperty("showLabels")]
        public bool ShowLabels
        {
            get { return Get<bool>("showLabels"); }
            set { Set("showLabels", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LinechartDataPoint"/> class.
        /// </summary>
        public LinechartDataPoint()
        {
            // Both flags start off; ShowLabels is stored even when Show is false.
            Set("show", false);
            Set("showLabels", false);
        }
    }
}
