namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing combochart settings for data points.
    /// </summary>
    public class CombochartDataPoint : AbstractStructure, ICombochartDataPoint
    {
        /// <summary>
        /// Gets or sets whether to show bars/line or not.
        /// </summary>
        [JsonProperty("show")]
        public bool Show
        {
            // One flag covers both bars and line, while their labels are switched separately by
            // the two flags below.
            get { return Get<bool>("show"); }
            set { Set("show", value); }
        }

        /// <summary>
        /// Gets or sets whether to show line labels or not.
        /// </summary>
        [JsonProperty("showLineLabels")]
        public bool ShowLineLabels
        {
            get { return Get<bool>("showLineLabels"); }
            set { Set("showLineLabels", value); }
        }

        /// <summary>
        /// Gets or sets whether to show bar labels or not.
        /// </summary>
        [JsonProperty("showBarLabels")]
        public bool ShowBarLabels
        {
            get { return Get<bool>("showBarLabels"); }
            set { Set("showBarLabels", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CombochartDataPoint"/> class.
        /// </summary>
        public CombochartDataPoint()
        {
            // All three flags start off; ShowLineLabels and ShowBarLabels are stored independently
            // of Show.
            Set("show", false);
            Set("showLineLabels", false);
            Set("showBarLabels", false);
        }
    }
}
