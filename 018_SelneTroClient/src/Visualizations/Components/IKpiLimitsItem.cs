namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The members of <see cref="KpiLimitsItem"/>.
    /// </summary>
    public interface IKpiLimitsItem : IAbstractStructure
    {
        /// <summary>
        /// Value is a fixed float here, not a value expression as in the gauge limits.
        /// </summary>
        [JsonProperty("value")]
        float Value { get; set; }

        [JsonProperty("gradient")]
        bool Gradient { get; set; }
    }
}
