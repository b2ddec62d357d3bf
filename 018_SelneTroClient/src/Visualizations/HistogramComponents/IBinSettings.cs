using Newtonsoft.Json;
using Garvovex.Engine;

namespace SelneTro.Client.Visualizations.HistogramComponents
{
    /// <summary>
    /// The members of <see cref="BinSettings"/>.
    /// </summary>
    public interface IBinSettings : IAbstractStructure
    {
        [JsonProperty("auto")]
        bool Auto { get; set; }

        /// <summary>
        /// BinCount, BinSize and Offset are value expression containers, while Auto and
        /// CountDistinct are plain bools.
        /// </summary>
        [JsonProperty("binCount")]
        ValueExpressionContainer BinCount { get; set; }

        [JsonProperty("countDistinct")]
        bool CountDistinct { get; set; }

        [JsonProperty("binSize")]
        ValueExpressionContainer BinSize { get; set; }

        [JsonProperty("offset")]
        ValueExpressionContainer Offset { get; set; }

        /// <summary>
        /// BinMode names only MaxCount.
        /// </summary>
        [JsonProperty("binMode")]
        BinMode BinMode { get; set; }
    }
}
