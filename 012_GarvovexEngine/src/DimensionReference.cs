/*
 * Pairs an id with a label as a JSON value under qId and qLabel; both stay null until set.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class DimensionReference : IDimensionReference
    {
        private string _id = default;
        private string _label = default;
        [JsonProperty("qId")]
        public string Id { get { return _id; } set { _id = value; } }
        [JsonProperty("qLabel")]
        public string Label { get { return _label; } set { _label = value; } }
    }
}
