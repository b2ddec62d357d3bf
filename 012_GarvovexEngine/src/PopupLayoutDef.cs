/*
 * Carries the look of an alert pop-up: background and text color areas, font, icon, border color,
 * display time and sound. AlertActionDef exposes it through its Popup property, and that
 * property's doc ties these values to OverrideDocumentPopupProperties. Every field is a reference
 * with no initializer, so each stays null until it is set or present in the JSON.
 */
namespace Garvovex.Engine
{
  using Newtonsoft.Json;
  using Garvovex.Engine.Communication;

  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.PopupLayout")]
  public class PopupLayoutDef : IPopupLayoutDef
  {
    private ColorAreaDef _bkgColor;
    [JsonProperty("qBkgColor")]
    public ColorAreaDef BkgColor
    {
      get
      {
        return _bkgColor;
      }
      set
      {
        _bkgColor = value;
      }
    }

    private ColorAreaDef _textColor;
    [JsonProperty("qTextColor")]
    public ColorAreaDef TextColor
    {
      get
      {
        return _textColor;
      }
      set
      {
        _textColor = value;
      }
    }

    private Font _font;
    [JsonProperty("qFont")]
    public Font Font
    {
      get
      {
        return _font;
      }
      set
      {
        _font = value;
      }
    }

    private PopupIcon _icon;
    [JsonProperty("qIcon")]
    public PopupIcon Icon
    {
      get
      {
        return _icon;
      }
      set
      {
        _icon = value;
      }
    }

    private ValueExpr _secsToShow;
    [JsonProperty("qSecsToShow")]
    public ValueExpr SecsToShow
    {
      get
      {
        return _secsToShow;
      }
      set
      {
        _secsToShow = value;
      }
    }

    private StringExpr _sound;
    [JsonProperty("qSound")]
    public StringExpr Sound
    {
      get
      {
        return _sound;
      }
      set
      {
        _sound = value;
      }
    }

    /// <summary>
    /// BorderColor is a single ColorDef, while BkgColor and TextColor are ColorAreaDef values that
    /// carry their own mode, fill and colors.
    /// </summary>
    private ColorDef _borderColor;
    [JsonProperty("qBorderColor")]
    public ColorDef BorderColor
    {
      get
      {
        return _borderColor;
      }
      set
      {
        _borderColor = value;
      }
    }
  }
}
