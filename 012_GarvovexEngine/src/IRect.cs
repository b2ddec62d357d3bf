using Newtonsoft.Json;

namespace Garvovex.Engine
{
    /// <summary>
    /// The rectangle is a virtual space of (qWidth, qHeight), where cells are at integer coordinates. To make this calculation straightforward, with the left top of the chart at the origo (0, 0). 
    /// </summary>
    [ValueClass]
    public interface IRect
    {
        /// <summary>
        /// X position in the virtual space where the left corner of this rectangle will be.
        /// </summary>
        [JsonProperty(PropertyName = "qLeft")]
        int Left { get; set; }

        /// <summary>
        /// Y position in the virtual space where the top corner of the rectangle will be.
        /// </summary>
        [JsonProperty(PropertyName = "qTop")]
        int Top { get; set; }
    

        /// <summary>
        /// Width of the rectangle, actual width is determined by the viewport. 
        /// </summary>
        [JsonProperty(PropertyName = "qWidth")]
        int Width { get; set; }

        /// <summary>
        /// Height of the rectangle
        /// </summary>
        [JsonProperty(PropertyName = "qHeight")]
        int Height { get; set; }
    }
}
