/*
 * Pairs a table name with a resource id, serialized as qTable and qResourceId; both backing fields
 * start null and are stored and returned unchanged.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldTableResourceId : INxFieldTableResourceId
    { 
        private string _table;
        private string _resourceId;

        [JsonProperty("qTable")]
        public string Table
        {
            get { return _table; }
            set { _table = value; }
        }

        [JsonProperty("qResourceId")]
        public string ResourceId
        {
            get { return _resourceId; }
            set { _resourceId = value; }
        }
    }
}
