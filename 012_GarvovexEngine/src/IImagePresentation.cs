/*
 * Describes image presentation settings as an interface whose three properties map to the
 * qImageStyle, qHorizontalAdjust and qVerticalAdjust JSON keys.
 */
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
  [ValueClass]
  public interface IImagePresentation
  {
    [Newtonsoft.Json.JsonProperty("qImageStyle")]
    CellImageStyle ImageStyle { get; set; }

    [Newtonsoft.Json.JsonProperty("qHorizontalAdjust")]
    byte HorizontalAdjust { get; set; }

    [Newtonsoft.Json.JsonProperty("qVerticalAdjust")]
    byte VerticalAdjust { get; set; }
  }
}
