namespace SelneTro.Client.Visualizations.Components
{
    using Garvovex.Engine.Extensions;
    using Newtonsoft.Json;
    using Garvovex.Engine;

    /// <summary>
    /// The members of <see cref="MeasureAxis"/>.
    /// </summary>
    public interface IMeasureAxis : IAbstractStructure
    {
        [JsonProperty("show")]
        MeasureAxisShow Show { get; set; }

        [JsonProperty("dock")]
        MeasureAxisDock Dock { get; set; }

        [JsonProperty("spacing")]
        float Spacing { get; set; }

        /// <summary>
        /// AutoMinMax, MinMax, Min and Max are separate keys, each written on its own.
        /// </summary>
        [JsonProperty("autoMinMax")]
        bool AutoMinMax { get; set; }

        [JsonProperty("minMax")]
        MeasureAxisMinMax MinMax { get; set; }

        /// <summary>
        /// Min and Max are ValueExpressionContainer objects rather than plain floats like Spacing.
        /// </summary>
        [JsonProperty("min")]
        ValueExpressionContainer Min { get; set; }

        [JsonProperty("max")]
        ValueExpressionContainer Max { get; set; }
    }
}
