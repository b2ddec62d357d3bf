namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using System.Collections.Generic;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="GaugeSegmentInfoLimits"/>.
    /// </summary>
    public interface IGaugeSegmentInfoLimits : IAbstractStructure
    {
        /// <summary>
        /// The limit is a value expression, unlike KpiLimitsItem, whose value is a plain float.
        /// </summary>
        [JsonProperty("value")]
        ValueExpressionContainer Value { get; set; }

        /// <summary>
        /// Gradient is set per limit.
        /// </summary>
        [JsonProperty("gradient")]
        bool Gradient { get; set; }
    }
}
