/*
 * Carries one version string, read from or written to JSON under the key qComponentVersion.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxEngineVersion : INxEngineVersion
    {
        private string _componentVersion;

        [JsonProperty("qComponentVersion")]
        public string ComponentVersion { get => _componentVersion; set => _componentVersion = value; }
    }
}
