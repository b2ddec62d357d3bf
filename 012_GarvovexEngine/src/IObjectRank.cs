using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Each object has a <c>Rank</c> value which is calculated using a slightly modifies version of <tt>http://en.wikipedia.org/wiki/Okapi_BM25</tt>. This calculated value (measure/score) is stored in the <c>Rank</c> structure.
    /// </summary>
    [ValueClass]
    public interface IObjectRank
    {
        /// <summary>
        /// TR:
        /// Object id.
        /// </summary>
        [JsonProperty(PropertyName = "qId")]
        string Id { get; set; }

        /// <summary>
        /// TR:
        /// Calculated rank/query score.
        /// </summary>
        [JsonProperty(PropertyName = "qRank")]
        double Rank { get; set; }
    }
}
