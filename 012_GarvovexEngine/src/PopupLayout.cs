/*
 * Defines a popup's appearance and timing as JSON-mapped properties, plus the icon choices it can
 * show.
 */
using Garvovex.Engine.Internal;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.PopupLayout")]
  public interface  IPopupLayoutDef  
  {
    [JsonProperty("qBkgColor")]
    ColorAreaDef BkgColor { get; set; }

    [JsonProperty("qTextColor")]
    ColorAreaDef TextColor { get; set; }

    [JsonProperty("qFont")]
    Font Font { get; set; }

    [JsonProperty("qIcon")]
    PopupIcon Icon { get; set; }

    /// <summary>
    /// SecsToShow is a ValueExpr and Sound a StringExpr, not plain numbers or strings.
    /// </summary>
    [JsonProperty("qSecsToShow")]
    ValueExpr SecsToShow { get; set; }

    [JsonProperty("qSound")]
    StringExpr Sound { get; set; }

    [JsonProperty("qBorderColor")]
    ColorDef BorderColor { get; set; }
  }

  /// <summary>
  /// NO_ICON is 0, so an unset PopupIcon means no icon.
  /// </summary>
  public enum PopupIcon
  {
    NO_ICON = 0,
    INFORMATION = 1,
    QUESTION = 2,
    WARNING = 3,
    ERROR = 4,
  }
}
