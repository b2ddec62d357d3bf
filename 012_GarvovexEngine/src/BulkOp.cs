/*
 * Describes one operation in a bulk request: a method name, an id, a target kind and an arguments
 * object, each serialized under its q-prefixed JSON key.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BulkOp : IBulkOp
    {
        private string _method = default;
        private string _id = default;
        /// <summary>
        /// Target starts as NX_TARGET_OBJ_ID, so an operation built without setting it still
        /// carries that target.
        /// </summary>
        private BulkOpTarget _target = BulkOpTarget.NX_TARGET_OBJ_ID;
        private JsonObject _args = default;
        [JsonProperty("qMethod")]
        public string Method { get { return _method; } set { _method = value; } }
        [JsonProperty("qId")]
        public string Id { get { return _id; } set { _id = value; } }
        [JsonProperty("qTarget")]
        public BulkOpTarget Target { get { return _target; } set { _target = value; } }
        [JsonProperty("qArgs")]
        public JsonObject Args { get { return _args; } set { _args = value; } }
    }
}
