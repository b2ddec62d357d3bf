using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Garvovex.Engine;
using Garvovex.Engine.Extensions;

namespace SelneTro.Client.Visualizations.MapComponents
{
    /// <summary>
    /// The members of <see cref="PointLayer"/>.
    /// </summary>
    public interface IPointLayer : ILayer
    {
        [JsonProperty("useSize")]
        bool UseSize { get; set; }

        /// <summary>
        /// bubbleSizes is one int, while rangeBubbleSizes below is a list of ints.
        /// </summary>
        [JsonProperty("bubbleSizes")]
        int BubbleSizes { get; set; }

        [JsonProperty("rangeBubbleSizes")]
        IEnumerable<int> RangeBubbleSizes { get; set; }

        [JsonProperty("autoMinMax")]
        bool AutoMinMax { get; set; }

        /// <summary>
        /// customMin and customMax are plain doubles here; IPointLayerDef declares them under the
        /// same names as ValueExpressionContainer.
        /// </summary>
        [JsonProperty("customMin")]
        double CustomMin { get; set; }

        [JsonProperty("customMax")]
        double CustomMax { get; set; }

        /// <summary>
        /// The layout side holds qHyperCube; IPointLayerDef holds qHyperCubeDef instead.
        /// </summary>
        [JsonProperty("qHyperCube")]
        VisualizationHyperCube HyperCube { get; set; }
    }
}
