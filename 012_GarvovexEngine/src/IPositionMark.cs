using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// A position marker is a dimension value that can be used for lasso selecting a range.
    /// </summary>
    [ValueClass]
    public interface IPositionMark
    {
        /// <summary>
        /// TR:
        /// Name of the dimension. We currently only return value for one dimension.
        /// </summary>
        [JsonProperty(PropertyName = "qDimName")]
        string DimName { get; set; }

        /// <summary>
        /// TR:
        /// Element number(s). If many values map to the clicked position.
        /// </summary>
        [JsonProperty(PropertyName = "qElemNo")]
        IEnumerable<int> ElemNo { get; set; }

        /// <summary>
        /// TR:
        /// Array with value/text pair for each dimension, this is the dimension value.
        /// </summary>
        [JsonProperty(PropertyName = "qElemValues")]
        IEnumerable<Blob> ElemValues { get; set; }
    }
}
