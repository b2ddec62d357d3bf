/*
 * Carries the outcome of one bulk operation: an error code, its message and an output object, each
 * mapped to a q-prefixed JSON key.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class BulkResult : IBulkResult
    {
        /// <summary>
        /// Error holds the enum's default value until it is set.
        /// </summary>
        private NxLocalizedErrorCode _error = default;
        private string _errorMsg = default;
        private JsonObject _requestOutput = default;
        [JsonProperty("qError")]
        public NxLocalizedErrorCode Error { get { return _error; } set { _error = value; } }
        [JsonProperty("qErrorMsg")]
        public string ErrorMsg { get { return _errorMsg; } set { _errorMsg = value; } }
        [JsonProperty("qRequestOutput")]
        public JsonObject RequestOutput { get { return _requestOutput; } set { _requestOutput = value; } }
    }
}
