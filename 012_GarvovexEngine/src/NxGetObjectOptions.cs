/*
 * Carries object query options: type names, a session-objects flag and a JSON data object, each
 * under a q-prefixed key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGetObjectOptions: INxGetObjectOptions
    {
        /// <summary>
        /// Set to false explicitly, which matches the bool default. Types and Data, by contrast,
        /// start null.
        /// </summary>
        private bool _includeSessionObjects = false;
        private IEnumerable<string> _types;
        private JsonObject _data;

        [JsonProperty("qTypes")]
        public IEnumerable<string> Types { get => _types; set => _types = value; }

        [JsonProperty("qIncludeSessionObjects")]
        public bool IncludeSessionObjects { get => _includeSessionObjects; set => _includeSessionObjects = value; }

        [JsonProperty("qData")]
        public JsonObject Data { get => _data; set => _data = value; }
    }
}
