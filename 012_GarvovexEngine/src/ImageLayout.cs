/*
 * Stores how a background image is laid out: its stretch mode, horizontal and vertical adjust
 * values, and alpha, each a JSON-mapped property that starts at a non-zero default.
 */
namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  [ValueClass]
  public class ImageLayout : IImageLayout
  {
    /// <summary>
    /// These initializers give a fresh instance IMAGE_FILL, 1, 4 and 255, and Newtonsoft keeps them
    /// for any key the JSON omits.
    /// </summary>
    private ImageStretchMode _stretchMode = ImageStretchMode.IMAGE_FILL;
    [JsonProperty("qStretchMode")]
    public ImageStretchMode StretchMode
    {
      get
      {
        return _stretchMode;
      }
      set
      {
        _stretchMode = value;
      }
    }

    private byte _horizontalAdjust = 1;
    [JsonProperty("qHorizontalAdjust")]
    public byte HorizontalAdjust
    {
      get
      {
        return _horizontalAdjust;
      }
      set
      {
        _horizontalAdjust = value;
      }
    }

    private byte _verticalAdjust = 4;
    [JsonProperty("qVerticalAdjust")]
    public byte VerticalAdjust
    {
      get
      {
        return _verticalAdjust;
      }
      set
      {
        _verticalAdjust = value;
      }
    }

    private byte _alpha = 255;
    [JsonProperty("qAlpha")]
    public byte Alpha
    {
      get
      {
        return _alpha;
      }
      set
      {
        _alpha = value;
      }
    }
  }
}
