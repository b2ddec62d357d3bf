namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// A class representing kpi settings for range limits.
    /// </summary>
    public class KpiRangeLimits : AbstractStructure, IKpiRangeLimits
    {
        /// <summary>
        /// Gets or sets the min.
        /// </summary>
        [JsonProperty("min")]
        public ValueExpressionContainer Min
        {
            get { return Get<ValueExpressionContainer>("min"); }
            set { Set("min", value); }
        }

        /// <summary>
        /// Gets or sets the max.
        /// </summary>
        [JsonProperty("max")]
        public ValueExpressionContainer Max
        {
            get { return Get<ValueExpressionContainer>("max"); }
            set { Set("max", value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="KpiRangeLimits"/> class.
        /// </summary>
        public KpiRangeLimits()
        {
            // The default range is 0 to 100, the same as GaugeMeasureAxis; each instance gets its
            // own min and max containers.
            Set("min", new ValueExpressionContainer(0));
            Set("max", new ValueExpressionContainer(100));
        }
    }
}
