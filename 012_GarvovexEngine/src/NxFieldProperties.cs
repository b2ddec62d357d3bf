/*
 * Wraps a single boolean field property, exchanged as JSON under qOneAndOnlyOne and false until
 * set.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxFieldProperties: INxFieldProperties
    {
        private bool _oneAndOnlyOne;

        [JsonProperty("qOneAndOnlyOne")]
        public bool OneAndOnlyOne { get => _oneAndOnlyOne; set => _oneAndOnlyOne = value; }
    }
}
