using System;
using System.Collections.Generic;

namespace Garvovex.Engine
{
  /// <summary>
  /// Definition of a Garvovex frame.
  /// @version v11.0.1
  /// </summary>
  [ValueClass]
  public class FrameDef : IFrameDef
  {
    /// <summary>
    /// Size of the outline around a frame when layout colors are enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qBorderWidth")]
    public int BorderWidth
    {
      get { return _borderWidth; }
      set { _borderWidth = value; }
    }

    /// <summary>
    /// Initial value 5 applies only when a new FrameDef is built in code; whether Newtonsoft.Json
    /// replaces it depends on whether the incoming JSON carries qBorderWidth.
    /// </summary>
    private int _borderWidth = 5;

    /// <summary>
    /// Border effect.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qBorderEffect")]
    public BorderEffect BorderEffect
    {
      get { return _borderEffect; }
      set { _borderEffect = value; }
    }

    /// <summary>
    /// Defaults to FLAT, so a frame created in code has that effect until BorderEffect is set
    /// explicitly.
    /// </summary>
    private BorderEffect _borderEffect = BorderEffect.FLAT;

    /// <summary>
    /// Color used for layout. Only valid if enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qColor")]
    public ColorAreaDef Color
    {
      get { return _color; }
      set { _color = value; }
    }

    /// <summary>
    /// Reference-typed members such as this one start as null and stay null unless assigned or
    /// present in the JSON, so readers must allow for a missing value.
    /// </summary>
    private ColorAreaDef _color;

    /// <summary>
    /// Default typeface of all contained text.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qFont")]
    public Font Font
    {
      get { return _font; }
      set { _font = value; }
    }

    /// <summary>
    /// Null until assigned; nothing here falls back to another font when it is missing.
    /// </summary>
    private Font _font;

    /// <summary>
    /// Font used for captions.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCaptionFont")]
    public Font CaptionFont
    {
      get { return _captionFont; }
      set { _captionFont = value; }
    }

    /// <summary>
    /// Kept separate from Font, so a caption font can differ from the body font; both start as
    /// null.
    /// </summary>
    private Font _captionFont;

    /// <summary>
    /// Heading of the frame. Fixed when empty.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qName")]
    public StringExpr Name
    {
      get { return _name; }
      set { _name = value; }
    }

    private StringExpr _name;

    /// <summary>
    /// Internally used by Garvovex Sense. May be removed from this release. The last control number. Used to remember which control that was last placed on the frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qInternalCtlNo")]
    public int InternalCtlNo
    {
      get { return _internalCtlNo; }
      set { _internalCtlNo = value; }
    }

    /// <summary>
    /// Plain int with default 0; nothing here limits its range or ties it to any list of controls.
    /// </summary>
    private int _internalCtlNo;

    /// <summary>
    /// Position and size of the frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qRect")]
    public Rect Rect
    {
      get { return _rect; }
      set { _rect = value; }
    }

    private Rect _rect;

    /// <summary>
    /// Position and size of the frame, when minimized.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMinimizedRect")]
    public Rect MinimizedRect
    {
      get { return _minimizedRect; }
      set { _minimizedRect = value; }
    }

    /// <summary>
    /// Separate from Rect, so changing the normal position never moves the minimized one.
    /// </summary>
    private Rect _minimizedRect;

    /// <summary>
    /// The window mode, much like some OS applications are Normal, Minimized or Maximized. Not to be confused with the enigma strings method, also called showMode.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qShowMode")]
    public byte ShowMode
    {
      get { return _showMode; }
      set { _showMode = value; }
    }

    /// <summary>
    /// Stored as a raw byte; no mapping to named modes is enforced here, so any value 0 to 255 is
    /// accepted and serialized.
    /// </summary>
    private byte _showMode;

    /// <summary>
    /// Internally used by Garvovex Sense. Will be removed in this release.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qDetached")]
    public bool Detached
    {
      get { return _detached; }
      set { _detached = value; }
    }

    private bool _detached;

    /// <summary>
    /// Only for font dialogue. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowMinimize")]
    public bool AllowMinimize
    {
      get { return _allowMinimize; }
      set { _allowMinimize = value; }
    }

    /// <summary>
    /// Defaults to true, unlike most flags in this class, which default to false.
    /// </summary>
    private bool _allowMinimize = true;

    /// <summary>
    /// Automatic minimization of frame. Internally used by Garvovex Sense. Will be removed in this release.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAutoMinimize")]
    public bool AutoMinimize
    {
      get { return _autoMinimize; }
      set { _autoMinimize = value; }
    }

    private bool _autoMinimize;

    /// <summary>
    /// Allow maximizing of frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowMaximize")]
    public bool AllowMaximize
    {
      get { return _allowMaximize; }
      set { _allowMaximize = value; }
    }

    private bool _allowMaximize;

    /// <summary>
    /// Only for font dialogue. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowInfo")]
    public bool AllowInfo
    {
      get { return _allowInfo; }
      set { _allowInfo = value; }
    }

    /// <summary>
    /// Defaults to true, like AllowMinimize.
    /// </summary>
    private bool _allowInfo = true;

    /// <summary>
    /// Developer mode only: Display a print icon on this frame for the debug menu.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qPrintIcon")]
    public bool PrintIcon
    {
      get { return _printIcon; }
      set { _printIcon = value; }
    }

    private bool _printIcon;

    /// <summary>
    /// Developer mode only: Display a copy icon on this frame, for the debug menu.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCopyIcon")]
    public bool CopyIcon
    {
      get { return _copyIcon; }
      set { _copyIcon = value; }
    }

    private bool _copyIcon;

    /// <summary>
    /// Developer mode only: Display an exit icon, for closing the current frame, for the debug menu.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qXLIcon")]
    public bool XLIcon
    {
      get { return _xLIcon; }
      set { _xLIcon = value; }
    }

    private bool _xLIcon;

    /// <summary>
    /// Show icon for searches.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qSearchIcon")]
    public bool SearchIcon
    {
      get { return _searchIcon; }
      set { _searchIcon = value; }
    }

    private bool _searchIcon;

    /// <summary>
    /// Show icon for possible filter.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qSelectPossibleIcon")]
    public bool SelectPossibleIcon
    {
      get { return _selectPossibleIcon; }
      set { _selectPossibleIcon = value; }
    }

    private bool _selectPossibleIcon;

    /// <summary>
    /// Show icon for excluded filter.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qSelectExcludedIcon")]
    public bool SelectExcludedIcon
    {
      get { return _selectExcludedIcon; }
      set { _selectExcludedIcon = value; }
    }

    private bool _selectExcludedIcon;

    /// <summary>
    /// Show icon for the action of selecting all filters.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qSelectAllIcon")]
    public bool SelectAllIcon
    {
      get { return _selectAllIcon; }
      set { _selectAllIcon = value; }
    }

    private bool _selectAllIcon;

    /// <summary>
    /// Clear filters icon.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qClearIcon")]
    public bool ClearIcon
    {
      get { return _clearIcon; }
      set { _clearIcon = value; }
    }

    private bool _clearIcon;

    /// <summary>
    /// Clear other than current filters icon.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qClearOtherIcon")]
    public bool ClearOtherIcon
    {
      get { return _clearOtherIcon; }
      set { _clearOtherIcon = value; }
    }

    private bool _clearOtherIcon;

    /// <summary>
    /// Lock filters icon.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qLockIcon")]
    public bool LockIcon
    {
      get { return _lockIcon; }
      set { _lockIcon = value; }
    }

    private bool _lockIcon;

    /// <summary>
    /// Replaces standard hints. If empty, hints are generated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qHelpText")]
    public StringExpr HelpText
    {
      get { return _helpText; }
      set { _helpText = value; }
    }

    private StringExpr _helpText;

    /// <summary>
    /// Object ID of the frame, to be supplied by the developer. If empty, Garvovex Sense fills the field with a unique ID at runtime.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qObjectId")]
    public string ObjectId
    {
      get { return _objectId; }
      set { _objectId = value; }
    }

    /// <summary>
    /// Null by default, so serialization writes null unless the caller supplies an ID.
    /// </summary>
    private string _objectId;

    /// <summary>
    /// The ‘zed level’, for controlling stacking of non-detached frames.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qZedLevel")]
    public char ZedLevel
    {
      get { return _zedLevel; }
      set { _zedLevel = value; }
    }

    /// <summary>
    /// Held as a char, so Newtonsoft.Json writes it as a one-character string rather than a number;
    /// a default of '\0' goes out as that character.
    /// </summary>
    private char _zedLevel;

    /// <summary>
    /// When true the frame is deliberately small, and when false is definitively large.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qShrinkFrameToData")]
    public bool ShrinkFrameToData
    {
      get { return _shrinkFrameToData; }
      set { _shrinkFrameToData = value; }
    }

    /// <summary>
    /// Defaults to true.
    /// </summary>
    private bool _shrinkFrameToData = true;

    /// <summary>
    /// Whether to draw caption areas in the frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qShowCaption")]
    public bool ShowCaption
    {
      get { return _showCaption; }
      set { _showCaption = value; }
    }

    /// <summary>
    /// Defaults to true, so captions are drawn unless turned off.
    /// </summary>
    private bool _showCaption = true;

    /// <summary>
    /// Caption layout typography:
    /// -1: Single line.
    /// 0:Two lines (e.g. if caption name contains "\n").
    /// 1:Adjustable single/two lines depending on available space.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMultiLine")]
    public sbyte MultiLine
    {
      get { return _multiLine; }
      set { _multiLine = value; }
    }

    /// <summary>
    /// Signed, so the single-line value of -1 can be held; the default is 0.
    /// </summary>
    private sbyte _multiLine;

    /// <summary>
    /// Color used for the active caption background. Only valid if enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qActiveBgColor")]
    public ColorAreaDef ActiveBgColor
    {
      get { return _activeBgColor; }
      set { _activeBgColor = value; }
    }

    private ColorAreaDef _activeBgColor;

    /// <summary>
    /// Color used for the normal background. Only valid if enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qBgColor")]
    public ColorAreaDef BgColor
    {
      get { return _bgColor; }
      set { _bgColor = value; }
    }

    private ColorAreaDef _bgColor;

    /// <summary>
    /// Color used for active captions when layout colors are enabled. Only valid if enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qActiveFgColor")]
    public ColorAreaDef ActiveFgColor
    {
      get { return _activeFgColor; }
      set { _activeFgColor = value; }
    }

    private ColorAreaDef _activeFgColor;

    /// <summary>
    /// Color used in captions when layout colors are enabled. Only valid if enabled.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qFgColor")]
    public ColorAreaDef FgColor
    {
      get { return _fgColor; }
      set { _fgColor = value; }
    }

    private ColorAreaDef _fgColor;

    /// <summary>
    /// Fixed size of the border corner around the frames.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qFixCorner")]
    public bool FixCorner
    {
      get { return _fixCorner; }
      set { _fixCorner = value; }
    }

    /// <summary>
    /// Defaults to true, so FixCornerSize governs corner size unless this flag is cleared.
    /// </summary>
    private bool _fixCorner = true;

    /// <summary>
    ///  Can be used to request an arbitrary pixel size of the corners . Will be bounded in the adjustment for device pixel size.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qFixCornerSize")]
    public int FixCornerSize
    {
      get { return _fixCornerSize; }
      set { _fixCornerSize = value; }
    }

    /// <summary>
    /// Pixel request of 20 by default; no bounding is applied in this class.
    /// </summary>
    private int _fixCornerSize = 20;

    /// <summary>
    /// Will be used by the rounded shape renderer to determine the border corner thickness as a percentage of min(frame_height,frame_width).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qRelCornerSize")]
    public double RelCornerSize
    {
      get { return _relCornerSize; }
      set { _relCornerSize = value; }
    }

    /// <summary>
    /// Default 100, meaning 100 percent of the smaller frame side; for a 200 by 80 frame that is
    /// 80.
    /// </summary>
    private double _relCornerSize = 100D;

    /// <summary>
    /// Will be used by the rounded shape and power curve renderer. The power expression is used for determining the border corner thickness as a function pow(0.5 - distance_from_the_corner_vertex, power_value), where distance_from_the_corner_vertex is 0.5 - the distance is in the range of[0, 0.5]; thereby pow(0.5-0.5, power_value) means 0 and pow(0.5-0, power_value) is either 0 or 1, depending on the power_value.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qPower")]
    public double Power
    {
      get { return _power; }
      set { _power = value; }
    }

    /// <summary>
    /// Default 2. With this power, a distance of 0 gives pow(0.5, 2) = 0.25 and a distance of 0.5
    /// gives 0.
    /// </summary>
    private double _power = 2D;

    [Newtonsoft.Json.JsonProperty("qRoundedShape")]
    public bool RoundedShape
    {
      get { return _roundedShape; }
      set { _roundedShape = value; }
    }

    private bool _roundedShape;

    /// <summary>
    /// Border part of frame is rounded (Top Left).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qEnableTopLeftRounded")]
    public bool EnableTopLeftRounded
    {
      get { return _enableTopLeftRounded; }
      set { _enableTopLeftRounded = value; }
    }

    /// <summary>
    /// All four corner flags default to true, so every corner is rounded unless one is switched
    /// off.
    /// </summary>
    private bool _enableTopLeftRounded = true;

    /// <summary>
    /// Border part of frame is rounded (Top Right).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qEnableTopRightRounded")]
    public bool EnableTopRightRounded
    {
      get { return _enableTopRightRounded; }
      set { _enableTopRightRounded = value; }
    }

    private bool _enableTopRightRounded = true;

    /// <summary>
    /// Border part of frame is rounded (Bottom Left).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qEnableBottomLeftRounded")]
    public bool EnableBottomLeftRounded
    {
      get { return _enableBottomLeftRounded; }
      set { _enableBottomLeftRounded = value; }
    }

    private bool _enableBottomLeftRounded = true;

    /// <summary>
    /// Border part of frame is rounded (Bottom Right).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qEnableBottomRightRounded")]
    public bool EnableBottomRightRounded
    {
      get { return _enableBottomRightRounded; }
      set { _enableBottomRightRounded = value; }
    }

    private bool _enableBottomRightRounded = true;

    /// <summary>
    /// Lighting factor of the rounded corners ([0.0,1.0] for increasing lighting).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qLight")]
    public double Light
    {
      get { return _light; }
      set { _light = value; }
    }

    /// <summary>
    /// Default 0.95, near the top of the documented [0.0, 1.0] range; the setter does not clamp.
    /// </summary>
    private double _light = 0.95D;

    /// <summary>
    /// Darkening factor of the rounded corners ([0.0,1.0] for increasing darkness).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qDark")]
    public double Dark
    {
      get { return _dark; }
      set { _dark = value; }
    }

    /// <summary>
    /// Default 0.15; the setter does not clamp to [0.0, 1.0].
    /// </summary>
    private double _dark = 0.15D;

    [Newtonsoft.Json.JsonProperty("qRainbow")]
    public bool Rainbow
    {
      get { return _rainbow; }
      set { _rainbow = value; }
    }

    private bool _rainbow;

    /// <summary>
    /// Horizontal alignment of text within frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qTextAdjustHorizontal")]
    public byte TextAdjustHorizontal
    {
      get { return _textAdjustHorizontal; }
      set { _textAdjustHorizontal = value; }
    }

    private byte _textAdjustHorizontal;

    /// <summary>
    /// Vertical alignment of text within frame.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qTextAdjustVertical")]
    public byte TextAdjustVertical
    {
      get { return _textAdjustVertical; }
      set { _textAdjustVertical = value; }
    }

    private byte _textAdjustVertical;

    /// <summary>
    /// (Only for frame dialogue.) Allow to control frame position and size independent of frame content, since this not perfectly supported this is set to false in developer mode.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qShow")]
    public CondDef Show
    {
      get { return _show; }
      set { _show = value; }
    }

    private CondDef _show;

    /// <summary>
    /// Only for frame dialogue (Internally used by Garvovex Sense).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowMoveSize")]
    public bool AllowMoveSize
    {
      get { return _allowMoveSize; }
      set { _allowMoveSize = value; }
    }

    /// <summary>
    /// AllowMoveSize, AllowCopyClone and AllowModify all default to true.
    /// </summary>
    private bool _allowMoveSize = true;

    /// <summary>
    /// Only for frame dialogue (Internally used by Garvovex Sense).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowCopyClone")]
    public bool AllowCopyClone
    {
      get { return _allowCopyClone; }
      set { _allowCopyClone = value; }
    }

    private bool _allowCopyClone = true;

    /// <summary>
    /// Control cannot be modified. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qdummy")]
    public IEnumerable<bool> dummy
    {
      get { return _dummy; }
      set { _dummy = value; }
    }

    /// <summary>
    /// Any sequence of bools is accepted; no length or content is checked here.
    /// </summary>
    private IEnumerable<bool> _dummy;

    /// <summary>
    /// Internally used to identify a custom object.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCustomObjectGuid")]
    public Blob CustomObjectGuid
    {
      get { return _customObjectGuid; }
      set { _customObjectGuid = value; }
    }

    private Blob _customObjectGuid;

    /// <summary>
    /// Internally used to hold custom object properties.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCustomObjectProperties")]
    public Blob CustomObjectProperties
    {
      get { return _customObjectProperties; }
      set { _customObjectProperties = value; }
    }

    private Blob _customObjectProperties;

    /// <summary>
    /// The color of the scroll bar background.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qScrollBkgColor")]
    public ColorDef ScrollBkgColor
    {
      get { return _scrollBkgColor; }
      set { _scrollBkgColor = value; }
    }

    private ColorDef _scrollBkgColor;

    /// <summary>
    /// The color of the scroll bar buttons.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qScrollButtonColor")]
    public ColorDef ScrollButtonColor
    {
      get { return _scrollButtonColor; }
      set { _scrollButtonColor = value; }
    }

    private ColorDef _scrollButtonColor;

    /// <summary>
    /// The style of the scroll bar (multi or one scrollbar). Used when multiple frames are active at the same time.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qScrollStyle")]
    public ScrollStyle ScrollStyle
    {
      get { return _scrollStyle; }
      set { _scrollStyle = value; }
    }

    /// <summary>
    /// Defaults to SCROLL_SIX rather than the enum's zero value.
    /// </summary>
    private ScrollStyle _scrollStyle = ScrollStyle.SCROLL_SIX;

    [Newtonsoft.Json.JsonProperty("qScrollWidth")]
    public int ScrollWidth
    {
      get { return _scrollWidth; }
      set { _scrollWidth = value; }
    }

    /// <summary>
    /// Default width 25; not checked against any range.
    /// </summary>
    private int _scrollWidth = 25;

    /// <summary>
    /// Only for font dialogue (Internally used by Garvovex Sense).
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qAllowModify")]
    public bool AllowModify
    {
      get { return _allowModify; }
      set { _allowModify = value; }
    }

    private bool _allowModify = true;

    /// <summary>
    /// Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qCopyImageIcon")]
    public bool CopyImageIcon
    {
      get { return _copyImageIcon; }
      set { _copyImageIcon = value; }
    }

    private bool _copyImageIcon;

    /// <summary>
    /// Used when launching detached frames (or regular frames) from script or macro code.When set to true the new frame will start with the same scroll position as the frame it is launched from. Default is false.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qPreserveScrollPosition")]
    public bool PreserveScrollPosition
    {
      get { return _preserveScrollPosition; }
      set { _preserveScrollPosition = value; }
    }

    private bool _preserveScrollPosition;

    /// <summary>
    /// Size of shadows to create an illusion of depth:
    /// 0: No shadow.
    /// 1: Light.
    /// 2: Standard.
    /// 3: Dark.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qShadowIntensity")]
    public ShadowIntensity ShadowIntensity
    {
      get { return _shadowIntensity; }
      set { _shadowIntensity = value; }
    }

    /// <summary>
    /// The enum's zero value, which the summary's list gives as no shadow, unless assigned.
    /// </summary>
    private ShadowIntensity _shadowIntensity;

    /// <summary>
    /// Action to be performed when frame is activated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qOnActivateActionItems")]
    public IEnumerable<ActionItemDef> OnActivateActionItems
    {
      get { return _onActivateActionItems; }
      set { _onActivateActionItems = value; }
    }

    /// <summary>
    /// Null by default rather than empty; callers that enumerate it must check for null first.
    /// </summary>
    private IEnumerable<ActionItemDef> _onActivateActionItems;

    /// <summary>
    /// Action to be performed when frame is deactivated.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qOnDeactivateActionItems")]
    public IEnumerable<ActionItemDef> OnDeactivateActionItems
    {
      get { return _onDeactivateActionItems; }
      set { _onDeactivateActionItems = value; }
    }

    /// <summary>
    /// Null by default rather than empty, like OnActivateActionItems.
    /// </summary>
    private IEnumerable<ActionItemDef> _onDeactivateActionItems;

    /// <summary>
    /// Not supported. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qExtension")]
    public string Extension
    {
      get { return _extension; }
      set { _extension = value; }
    }

    private string _extension;

    /// <summary>
    /// Only for frame dialogue. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qBackground")]
    public BackgroundDef Background
    {
      get { return _background; }
      set { _background = value; }
    }

    private BackgroundDef _background;

    /// <summary>
    /// Only for frame dialogue. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qMenuIcon")]
    public bool MenuIcon
    {
      get { return _menuIcon; }
      set { _menuIcon = value; }
    }

    private bool _menuIcon;

    /// <summary>
    /// Not supported. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qExtendedProperties")]
    public IEnumerable<ExtendedProperty> ExtendedProperties
    {
      get { return _extendedProperties; }
      set { _extendedProperties = value; }
    }

    private IEnumerable<ExtendedProperty> _extendedProperties;

    /// <summary>
    /// Not supported. Internally used by Garvovex Sense.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qExtendedValues")]
    public IEnumerable<ExtendedValueDef> ExtendedValues
    {
      get { return _extendedValues; }
      set { _extendedValues = value; }
    }

    private IEnumerable<ExtendedValueDef> _extendedValues;

    /// <summary>
    /// The selection state that will be applied using the frame is opened.
    /// </summary>
    [Newtonsoft.Json.JsonProperty("qStateName")]
    public string StateName
    {
      get { return _stateName; }
      set { _stateName = value; }
    }

    /// <summary>
    /// Null by default, in which case no state name is sent.
    /// </summary>
    private string _stateName;
  }
}
