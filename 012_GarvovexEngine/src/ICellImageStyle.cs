namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  The image style for a table cell.
  /// </summary>
  [ValueClass]
  public interface ICellImageStyle
  {
    /// <summary>
    ///  The stretch mode determines the way the image should be stretched to fit into the table cell.
    /// </summary>
    [JsonProperty("qStretchMode")]
    ImageStretchMode StretchMode { get; set; }
    /// <summary>
    ///  Determines what image the table cell should show if the image path is not valid.
    /// </summary>
    [JsonProperty("qImgFallBack")]
    byte ImgFallBack { get; set; }
  }
}
