/*
 * Holds two integer counts, up and down, serialized as qUp and qDown, and both start at 0.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGroupTail : INxGroupTail
    {
        private int _up;
        private int _down;

        [JsonProperty("qUp")]
        public int Up { get => _up; set => _up = value; }

        [JsonProperty("qDown")]
        public int Down { get => _down; set => _down = value; }
    }
}
