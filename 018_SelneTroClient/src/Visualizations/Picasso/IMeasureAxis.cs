using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.Picasso
{
    /// <summary>
    /// The members of <see cref="MeasureAxis"/>.
    /// </summary>
    public interface IMeasureAxis : IAbstractStructure
    {
        [JsonProperty("showBounds")]
        bool ShowBounds { get; set; }

        [JsonProperty("dock")]
        MeasureAxisDock Dock { get; set; }

        /// <summary>
        /// spacing is a float here, unlike the int spacing on IGridLines.
        /// </summary>
        [JsonProperty("spacing")]
        float Spacing { get; set; }

        [JsonProperty("autoMinMax")]
        bool AutoMinMax { get; set; }

        [JsonProperty("minMax")]
        MeasureAxisMinMax MinMax { get; set; }

        /// <summary>
        /// min and max are expression containers, as customMin and customMax are on IPointLayerDef.
        /// </summary>
        [JsonProperty("min")]
        ValueExpressionContainer Min { get; set; }

        [JsonProperty("max")]
        ValueExpressionContainer Max { get; set; }
    }
}
