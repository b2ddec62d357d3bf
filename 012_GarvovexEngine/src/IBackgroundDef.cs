namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  This structure defines the background object for a popup window.
  /// </summary>
  [ValueClass]
  public interface IBackgroundDef
  {
    /// <summary>
    ///  Defines the colors of the background.
    /// </summary>
    [JsonProperty("qColor")]
    ColorAreaDef Color { get; set; }
    /// <summary>
    ///  Defines the image of the background.
    /// </summary>
    [JsonProperty("qImageBlob")]
    Blob ImageBlob { get; set; }
    /// <summary>
    ///  The image layout data of the background window.
    /// </summary>
    [JsonProperty("qImageLayout")]
    ImageLayout ImageLayout { get; set; }
    /// <summary>
    ///  Determines if the background shall use the color specified in the Color property.
    /// </summary>
    [JsonProperty("qUseColor")]
    bool UseColor { get; set; }
    /// <summary>
    ///  Determines if the background shall use the image specified in the ImageData property.
    /// </summary>
    [JsonProperty("qUseImage")]
    bool UseImage { get; set; }
  }
}
