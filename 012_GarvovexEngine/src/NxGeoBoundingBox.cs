/*
 * Stores a rectangle's four edges as doubles, each serialized under its own q-prefixed key, and
 * all four start at 0.
 */
using Newtonsoft.Json;

namespace Garvovex.Engine
{
    [ValueClass]
    public class NxGeoBoundingBox: INxGeoBoundingBox
    {
        /// <summary>
        /// No check keeps top, bottom, left and right in any order relative to one another.
        /// </summary>
        private double _top;
        private double _left;
        private double _bottom;
        private double _right;

        [JsonProperty("qTop")]
        public double Top { get => _top; set => _top = value; }

        [JsonProperty("qLeft")]
        public double Left { get => _left; set => _left = value; }

        [JsonProperty("qBottom")]
        public double Bottom { get => _bottom; set => _bottom = value; }

        [JsonProperty("qRight")]
        public double Right { get => _right; set => _right = value; }
    }
}
