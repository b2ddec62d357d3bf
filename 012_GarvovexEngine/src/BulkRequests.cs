/*
 * Wraps a sequence of BulkOp entries as a bulk request under the qOperations key; the sequence
 * stays null until assigned.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BulkRequests : IBulkRequests
    {
        private IEnumerable<BulkOp> _operations = default;
        [JsonProperty("qOperations")]
        public IEnumerable<BulkOp> Operations { get { return _operations; } set { _operations = value; } }
    }
}
