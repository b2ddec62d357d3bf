/*
 * Carries bookmark query options: a list of type names, a JSON data object and a patches flag,
 * each mapped to a q-prefixed JSON key.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGetBookmarkOptions: INxGetBookmarkOptions
    {
        /// <summary>
        /// Types and Data start null, because no empty default is supplied.
        /// </summary>
        private IEnumerable<string> _types;
        private JsonObject _data;
        private bool _includePatches;

        [JsonProperty("qTypes")]
        public IEnumerable<string> Types { get => _types; set => _types = value; }

        [JsonProperty("qData")]
        public JsonObject Data { get => _data; set => _data = value; }

        [JsonProperty("qIncludePatches")]
        public bool IncludePatches { get => _includePatches; set => _includePatches = value; }
    }
}
