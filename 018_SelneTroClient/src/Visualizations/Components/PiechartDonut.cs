namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing piechart settings for donut.
    /// </summary>
    public class PiechartDonut : AbstractStructure, IPiechartDonut
    {
        /// <summary>
        /// Gets or sets whether to show as donut or not.
        /// </summary>
        [JsonProperty("showAsDonut")]
        public bool ShowAsDonut
        {
            get { return Get<bool>("showAsDonut"); }
            set { Set("showAsDonut", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PiechartDonut"/> class.
        /// </summary>
        public PiechartDonut()
        {
            // Shown as a plain pie by default, and as a donut only when this is set.
            Set("showAsDonut", false);
        }
    }
}
