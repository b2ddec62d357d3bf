/*
 * Holds one filter condition as four plain get/set properties, each read and written by
 * Newtonsoft.Json under the JSON name in its attribute. SearchFilters is a list of these hits.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Serialization;

namespace Garvovex.Engine
{
    /// <summary>
    /// Represents a search filter hit
    /// </summary>
    [ValueClass]
    public class SearchFilterHit : ISearchFilterHit
    {
        /// <summary>
        /// Unset fields keep the C# defaults: a null field, false for active and 0 for count.
        /// </summary>
        private string _field;
        private bool _active;
        private long _count;

        [JsonProperty("qField")]
        public string Field
        {
            get { return _field; }
            set { _field = value; }
        }

        [JsonProperty("qActive")]
        public bool Active
        {
            get { return _active; }
            set { _active = value; }
        }

        [JsonProperty("qCount")]
        public long Count
        {
            get { return _count; }
            set { _count = value; }
        }

        /// <summary>
        /// The explicit false initializer gives the same value as the default.
        /// </summary>
        private bool _exact = false;
        [JsonProperty("qExact")]
        public bool Exact
        {
            get { return _exact; }
            set { _exact = value; }
        }
    }

    /// <summary>
    /// Adds no members of its own, so it serializes and behaves like a plain list of hits.
    /// </summary>
    [ValueClass]
    public class SearchFilters : List<SearchFilterHit>, ISearchFilters
    {
    }
}
