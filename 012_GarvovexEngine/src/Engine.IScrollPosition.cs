using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Garvovex.Engine;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
    /// <summary>
    /// A scroll origin used when selecting values.
    /// </summary>
    [ValueClass]
    public interface IScrollPosition
    {
        // Is the scroll origin valid, see Pos
        [JsonProperty("qUsePosition")]
        bool UsePosition { get; set; }

        // The actual scroll origin
        [JsonProperty("qPos")]
        Point Pos { get; set; }
    }
}
