using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// Holds filter conditions that will be sent to the server.
    /// </summary>
    [ValueClass]
    public interface ISearchFilterHit
    {
        /// <summary>
        /// Determine which field an individual provided filter applies to.
        /// </summary>
        [JsonProperty("qField")]
        string Field { get; set; }

        /// <summary>
        /// Specify if an individual provided filter must be active.
        /// </summary>
        [JsonProperty("qActive")]
        bool Active { get; set; }

        /// <summary>
        /// Specify how many rows the an individual provided filter condition should retrieve.
        /// A value of -1 indicates an infinite amount of rows.
        /// </summary>
        [JsonProperty("qCount")]
        long Count { get; set; }

        /// <summary>
        /// Specify if an individual provided filter condition should return only one field value, a single row, that exactly matches the search condition.
        /// </summary>
        [JsonProperty("qExact")]
        bool Exact { get; set; }
    }
}
