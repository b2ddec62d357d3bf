using Newtonsoft.Json;
using Garvovex.Engine.Internal;


namespace Garvovex.Engine
{
  /// <summary>
  /// Value contract for how an image sits in a cell; each property maps to the named JSON field of
  /// the engine API.
  /// </summary>
  [ValueClass]
  public interface IImageLayout
  {
    [JsonProperty("qStretchMode")]
    ImageStretchMode StretchMode { get; set; }
    [JsonProperty("qHorizontalAdjust")]
    byte HorizontalAdjust { get; set; }
    [JsonProperty("qVerticalAdjust")]
    byte VerticalAdjust { get; set; }
    /// <summary>
    /// Alpha is a byte, so the serialized value always lies in 0 to 255.
    /// </summary>
    [JsonProperty("qAlpha")]
    byte Alpha { get; set; }
  }
  /// <summary>
  /// Values are sent as their numbers, so the existing numbers must stay as they are.
  /// </summary>
  public enum ImageStretchMode
  {
    /// <summary>
    /// Fit image to cell without changing aspect
    /// </summary>
    IMAGE_NOSTRETCH = 0,
    /// <summary>
    /// Stretch image to cell (breaks aspect)
    /// </summary>
    IMAGE_FILL = 1,
    /// <summary>
    /// Stretch to fit cell while maintaining aspect ratio
    /// </summary>
    IMAGE_KEEPASPECT = 2,
    /// <summary>
    /// Scale to cell and keep aspect by cropping
    /// </summary>
    IMAGE_FILLASPECT = 3,
    /// <summary>
    /// Repeat until cell is full
    /// </summary>
    IMAGE_TILE = 4,
    /// <summary>
    /// image is drag_drop dynamic update
    /// </summary>
    IMAGE_USECOMPLETE = 5,
  };

}
