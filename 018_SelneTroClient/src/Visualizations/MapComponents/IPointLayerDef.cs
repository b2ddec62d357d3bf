using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="PointLayerDef"/>.
    /// </summary>
    public interface IPointLayerDef : ILayer
    {
        /// <summary>
        /// The definition side holds qHyperCubeDef, while IPointLayer holds qHyperCube.
        /// </summary>
        [JsonProperty("qHyperCubeDef")]
        VisualizationHyperCubeDef HyperCubeDef { get; set; }

        [JsonProperty("useSize")]
        bool UseSize { get; set; }

        [JsonProperty("bubbleSizes")]
        int BubbleSizes { get; set; }

        [JsonProperty("rangeBubbleSizes")]
        IEnumerable<int> RangeBubbleSizes { get; set; }

        [JsonProperty("autoMinMax")]
        bool AutoMinMax { get; set; }

        /// <summary>
        /// These have the same JSON names as the double fields on IPointLayer but a different type,
        /// so one class cannot read both.
        /// </summary>
        [JsonProperty("customMin")]
        ValueExpressionContainer CustomMin { get; set; }

        [JsonProperty("customMax")]
        ValueExpressionContainer CustomMax { get; set; }
    }
}
