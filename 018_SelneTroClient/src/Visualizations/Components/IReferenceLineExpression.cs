namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// The members of <see cref="ReferenceLineExpression"/>.
    /// </summary>
    public interface IReferenceLineExpression : IAbstractStructure
    {
        /// <summary>
        /// Label is a StringExpressionContainer here, unlike the plain string Label on
        /// ReferenceLine.
        /// </summary>
        [JsonProperty("label")]
        StringExpressionContainer Label { get; set; }

        [JsonProperty("value")]
        ValueExpressionContainer Value { get; set; }

        [JsonProperty("cId")]
        string CId { get; set; }
    }
}
