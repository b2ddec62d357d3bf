namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing piechart settings for a data point.
    /// </summary>
    public class PiechartDataPoint : AbstractStructure, IPiechartDataPoint
    {
        /// <summary>
        /// Gets or sets whether to automate calculations.
        /// </summary>
        [JsonProperty("auto")]
        public bool Auto
        {
            get { return Get<bool>("auto"); }
            set { Set("auto", value); }
        }

        /// <summary>
        /// Gets or sets the label mode to use.
        /// </summary>
        [JsonProperty("labelMode")]
        public PiechartDataPointLabelMode LabelMode
        {
            get { return Get<PiechartDataPointLabelMode>("labelMode"); }
            set { Set("labelMode", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PiechartDataPoint"/> class.
        /// </summary>
        public PiechartDataPoint()
        {
            // Auto is on by default, and LabelMode still gets the value Share, so it has a value
            // while Auto is on.
            Set("auto", true);
            Set("labelMode", PiechartDataPointLabelMode.Share);
        }
    }
}
