namespace SelneTro.Client.Visualizations.Components
{
    using Newtonsoft.Json;
    using Garvovex.Engine;
    using Garvovex.Engine.Extensions;

    /// <summary>
    /// The members of <see cref="GaugeMeasureAxis"/>.
    /// </summary>
    public interface IGaugeMeasureAxis : IAbstractStructure
    {
        /// <summary>
        /// Min and Max are value expressions, and nothing here keeps Min below Max.
        /// </summary>
        [JsonProperty("min")]
        ValueExpressionContainer Min { get; set; }

        [JsonProperty("max")]
        ValueExpressionContainer Max { get; set; }

        [JsonProperty("show")]
        GaugeMeasureAxisShow Show { get; set; }

        /// <summary>
        /// Spacing is an int, so fractional spacing cannot be stored.
        /// </summary>
        [JsonProperty("spacing")]
        int Spacing { get; set; }
    }
}
