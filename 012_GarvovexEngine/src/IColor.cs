namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  A structure defining an RGBA color.
  /// </summary>
  [ValueClass]
  [LayoutFor("Garvovex.Engine.Legacy.ColorType")]
  public interface IColor
  {
    /// <summary>
    ///  Amount of red color using a 0-255 scale.
    /// </summary>
    [JsonProperty("qRed")]
    byte Red { get; set; }
    /// <summary>
    ///  Amount of green color using a 0-255 scale.
    /// </summary>
    [JsonProperty("qGreen")]
    byte Green { get; set; }
    /// <summary>
    ///  Amount of blue color using a 0-255 scale.
    /// </summary>
    [JsonProperty("qBlue")]
    byte Blue { get; set; }
    /// <summary>
    ///  Alpha channel, where  255 is opaque and  0 is transparent.
    /// </summary>
    [JsonProperty("qAlpha")]
    byte Alpha { get; set; }
  }
}
