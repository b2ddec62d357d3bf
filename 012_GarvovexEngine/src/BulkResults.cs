/*
 * Collects BulkResult entries under the qResults JSON key; the sequence stays null until assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BulkResults : IBulkResults
    {
        private IEnumerable<BulkResult> _results = default;
        [JsonProperty("qResults")]
        public IEnumerable<BulkResult> Results { get { return _results; } set { _results = value; } }
    }
}
