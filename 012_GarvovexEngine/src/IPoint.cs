using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// TR:
    /// Point with integer values.
    /// </summary>
    [ValueClass]
    public interface IPoint
    {
        /// <summary>
        /// TR:
        /// X value.
        /// </summary>
        [JsonProperty(PropertyName = "qx")]
        int x { get; set; }

        /// <summary>
        /// TR:
        /// Y value.
        /// </summary>
        [JsonProperty(PropertyName = "qy")]
        int y { get; set; }
    }
}
