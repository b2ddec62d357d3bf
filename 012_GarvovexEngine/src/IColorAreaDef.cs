namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  /// <summary>
  ///  A structure defining an area in a background window. It can have one color, two colors, or have a fill pattern.
  /// </summary>
  [ValueClass]
  public interface IColorAreaDef
  {
    /// <summary>
    ///  Determines how the background is drawn.
    /// </summary>
    [JsonProperty("qMode")]
    ColorAreaMode Mode { get; set; }
    /// <summary>
    ///  The luminosity factor to apply if Mode is  COLORAREA_SINGLE_COLOR.
    /// </summary>
    [JsonProperty("qLuminosity")]
    byte Luminosity { get; set; }
    /// <summary>
    ///  The fill direction if Mode is  COLORAREA_GLOSSY.
    /// </summary>
    [JsonProperty("qFillDirection")]
    ColorAreaFillDirection FillDirection { get; set; }
    /// <summary>
    ///  The pattern used to fill the color area if Mode is  COLORAREA_GLOSSY.
    /// </summary>
    [JsonProperty("qFillPattern")]
    ColorAreaFillPattern FillPattern { get; set; }
    /// <summary>
    ///  The primary color to use with Mode  COLORAREA_SINGLE_COLOR,  COLORAREA_DOUBLE_COLORS, and  COLORAREA_GLOSSY.
    /// </summary>
    [JsonProperty("qPrimaryCol")]
    ColorDef PrimaryCol { get; set; }
    /// <summary>
    ///  The secondary color to use with Mode  COLORAREA_DOUBLE_COLORS and  COLORAREA_GLOSSY.
    /// </summary>
    [JsonProperty("qSecondaryCol")]
    ColorDef SecondaryCol { get; set; }
    /// <summary>
    ///  The alpha channel to use with Mode  COLORAREA_GLOSSY.
    /// </summary>
    [JsonProperty("qAlpha")]
    byte Alpha { get; set; }
  }
}
