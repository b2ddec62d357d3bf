/*
 * Holds one RGBA color as four byte channels, each ranging 0–255 and mapped to a q-prefixed JSON
 * key; the class adds only storage and a default to IColor.
 */
namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  [ValueClass]
  [LayoutFor("Garvovex.Engine.Legacy.ColorType")]
  public class Color : IColor
  {
    private byte _red;
    [JsonProperty("qRed")]
    public byte Red
    {
      get
      {
        return _red;
      }
      set
      {
        _red = value;
      }
    }

    private byte _green;
    [JsonProperty("qGreen")]
    public byte Green
    {
      get
      {
        return _green;
      }
      set
      {
        _green = value;
      }
    }

    private byte _blue;
    [JsonProperty("qBlue")]
    public byte Blue
    {
      get
      {
        return _blue;
      }
      set
      {
        _blue = value;
      }
    }

    /// <summary>
    /// Alpha starts at 255, so a new Color is opaque black, and it stays opaque when qAlpha is
    /// missing from the JSON.
    /// </summary>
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
