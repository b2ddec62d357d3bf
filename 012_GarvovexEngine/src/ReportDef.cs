/*
 * Holds thumbnail settings as JSON-mapped properties, reusing ImageStretchMode for how an image
 * thumbnail is scaled.
 */
using System;
using Garvovex.Engine.Internal;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  [ValueClass]
  public interface IThumbNailSettings
  {
    [JsonProperty(
      "qType")]
    ThumbNailType Type { get; set; }

    [JsonProperty(
      "qHorizontalAdjust")]
    byte HorizontalAdjust { get; set; }

    [JsonProperty(
      "qVerticalAdjust")]
    byte VerticalAdjust { get; set; }

    [JsonProperty(
      "qImgStretch")]
    ImageStretchMode ImgStretch { get; set; }

    [JsonProperty("qImagePath")]
    String ImagePath { get; set; }
  }
  /// <summary>
  /// THUMBNAIL_NONE is 0, so an unset Type means no thumbnail.
  /// </summary>
  public enum ThumbNailType
  {
    THUMBNAIL_NONE = 0,
    THUMBNAIL_OPENINGSHEET = 1,
    THUMBNAIL_IMAGE = 2,
  }
}
