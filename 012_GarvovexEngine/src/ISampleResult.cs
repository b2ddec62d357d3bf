using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Result of sampling query. Sampling has the information about the data i.e. a sample, sample size and the real data size for the field/column.
    /// </summary>
    [ValueClass]
    public interface ISampleResult
    {
        /// <summary>
        /// TR:
        /// Source of the data
        /// </summary>
        [JsonProperty(PropertyName = "qFieldOrColumn")]
        FieldOrColumn FieldOrColumn { get; set; }

        /// <summary>
        /// TR:
        /// Values
        /// </summary>
        [JsonProperty(PropertyName = "qValues")]
        IEnumerable<FieldValue> Values { get; set; }
    }
}
