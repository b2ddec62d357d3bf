namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="KpiRangeLimits"/>.
    /// </summary>
    public interface IKpiRangeLimits : IAbstractStructure
    {
        /// <summary>
        /// Min and Max are value expressions, and no order between them is enforced.
        /// </summary>
        [JsonProperty("min")]
        ValueExpressionContainer Min { get; set; }

        [JsonProperty("max")]
        ValueExpressionContainer Max { get; set; }
    }
}
