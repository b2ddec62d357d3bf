/*
 * Defines the serialized properties of a framed object, mapping each interface property to a
 * q-prefixed JSON key through Newtonsoft attributes, and declares the enums several of them use.
 * The interface holds values only and has no behaviour, so any rule about ranges or combinations
 * must live in whatever reads or writes it. ScrollStyle and ShadowIntensity are typed with enums
 * declared below it, while the other enums in this file are not used by it.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Garvovex.Engine.Internal;

namespace Garvovex.Engine
{
  /// <summary>
  /// JSON key names come from each JsonProperty attribute, so renaming a C# property leaves the
  /// serialized form unchanged, while editing a key string changes it.
  /// </summary>
  [ValueClass]
  public interface IFrameDef
  {
    [JsonProperty("qBorderWidth")]
    int BorderWidth { get; set; }

    [JsonProperty("qBorderEffect")]
    BorderEffect BorderEffect { get; set; }

    [JsonProperty("qColor")]
    ColorAreaDef Color { get; set; }

    [JsonProperty("qFont")]
    Font Font { get; set; }

    [JsonProperty("qCaptionFont")]
    Font CaptionFont { get; set; }

    [JsonProperty("qName")]
    StringExpr Name { get; set; }

    [JsonProperty("qInternalCtlNo")]
    int InternalCtlNo { get; set; }

    /// <summary>
    /// Rect and MinimizedRect are separate values, so the minimized geometry is stored beside the
    /// normal one.
    /// </summary>
    [JsonProperty("qRect")]
    Rect Rect { get; set; }

    [JsonProperty("qMinimizedRect")]
    Rect MinimizedRect { get; set; }

    /// <summary>
    /// ShowMode is a raw byte with no enum, so any value from 0 to 255 serializes.
    /// </summary>
    [JsonProperty("qShowMode")]
    byte ShowMode { get; set; }

    [JsonProperty("qDetached")]
    bool Detached { get; set; }

    [JsonProperty("qAllowMinimize")]
    bool AllowMinimize { get; set; }

    [JsonProperty("qAutoMinimize")]
    bool AutoMinimize { get; set; }

    [JsonProperty("qAllowMaximize")]
    bool AllowMaximize { get; set; }

    [JsonProperty("qAllowInfo")]
    bool AllowInfo { get; set; }

    [JsonProperty("qPrintIcon")]
    bool PrintIcon { get; set; }

    [JsonProperty("qCopyIcon")]
    bool CopyIcon { get; set; }

    [JsonProperty("qXLIcon")]
    bool XLIcon { get; set; }

    [JsonProperty("qSearchIcon")]
    bool SearchIcon { get; set; }

    [JsonProperty("qSelectPossibleIcon")]
    bool SelectPossibleIcon { get; set; }

    [JsonProperty("qSelectExcludedIcon")]
    bool SelectExcludedIcon { get; set; }

    [JsonProperty("qSelectAllIcon")]
    bool SelectAllIcon { get; set; }

    [JsonProperty("qClearIcon")]
    bool ClearIcon { get; set; }

    [JsonProperty("qClearOtherIcon")]
    bool ClearOtherIcon { get; set; }

    [JsonProperty("qLockIcon")]
    bool LockIcon { get; set; }

    [JsonProperty("qHelpText")]
    StringExpr HelpText { get; set; }

    [JsonProperty("qObjectId")]
    String ObjectId { get; set; }

    /// <summary>
    /// Being a char, ZedLevel is written by Newtonsoft as a one-character JSON string rather than a
    /// number.
    /// </summary>
    [JsonProperty("qZedLevel")]
    char ZedLevel { get; set; }

    [JsonProperty("qShrinkFrameToData")]
    bool ShrinkFrameToData { get; set; }

    [JsonProperty("qShowCaption")]
    bool ShowCaption { get; set; }

    /// <summary>
    /// MultiLine is signed, so unlike the byte fields it can hold values from -128 to 127.
    /// </summary>
    [JsonProperty("qMultiLine")]
    sbyte MultiLine { get; set; }

    [JsonProperty("qActiveBgColor")]
    ColorAreaDef ActiveBgColor { get; set; }

    [JsonProperty("qBgColor")]
    ColorAreaDef BgColor { get; set; }

    [JsonProperty("qActiveFgColor")]
    ColorAreaDef ActiveFgColor { get; set; }

    [JsonProperty("qFgColor")]
    ColorAreaDef FgColor { get; set; }

    /// <summary>
    /// The corner fields are stored independently with no validation: FixCorner, FixCornerSize,
    /// RelCornerSize and one enable flag per corner.
    /// </summary>
    [JsonProperty("qFixCorner")]
    bool FixCorner { get; set; }

    [JsonProperty("qFixCornerSize")]
    int FixCornerSize { get; set; }

    [JsonProperty("qRelCornerSize")]
    double RelCornerSize { get; set; }

    [JsonProperty("qPower")]
    double Power { get; set; }

    [JsonProperty("qRoundedShape")]
    bool RoundedShape { get; set; }

    [JsonProperty("qEnableTopLeftRounded")]
    bool EnableTopLeftRounded { get; set; }

    [JsonProperty("qEnableTopRightRounded")]
    bool EnableTopRightRounded { get; set; }

    [JsonProperty("qEnableBottomLeftRounded")]
    bool EnableBottomLeftRounded { get; set; }

    [JsonProperty("qEnableBottomRightRounded")]
    bool EnableBottomRightRounded { get; set; }

    [JsonProperty("qLight")]
    double Light { get; set; }

    [JsonProperty("qDark")]
    double Dark { get; set; }

    [JsonProperty("qRainbow")]
    bool Rainbow { get; set; }

    /// <summary>
    /// Text adjust values are raw bytes, like the image adjust bytes elsewhere in the namespace.
    /// </summary>
    [JsonProperty("qTextAdjustHorizontal")]
    byte TextAdjustHorizontal { get; set; }

    [JsonProperty("qTextAdjustVertical")]
    byte TextAdjustVertical { get; set; }

    [JsonProperty("qShow")]
    CondDef Show { get; set; }

    [JsonProperty("qAllowMoveSize")]
    bool AllowMoveSize { get; set; }

    [JsonProperty("qAllowCopyClone")]
    bool AllowCopyClone { get; set; }

    [JsonProperty("qdummy")]
    IEnumerable<bool> dummy { get; set; }

    [JsonProperty("qCustomObjectGuid")]
    Blob CustomObjectGuid { get; set; }

    [JsonProperty("qCustomObjectProperties")]
    Blob CustomObjectProperties { get; set; }

    /// <summary>
    /// Scroll colors are typed ColorDef rather than the ColorAreaDef used by the frame colors
    /// above.
    /// </summary>
    [JsonProperty("qScrollBkgColor")]
    ColorDef ScrollBkgColor { get; set; }

    [JsonProperty("qScrollButtonColor")]
    ColorDef ScrollButtonColor { get; set; }

    [JsonProperty("qScrollStyle")]
    ScrollStyle ScrollStyle { get; set; }

    [JsonProperty("qScrollWidth")]
    int ScrollWidth { get; set; }

    [JsonProperty("qAllowModify")]
    bool AllowModify { get; set; }

    [JsonProperty("qCopyImageIcon")]
    bool CopyImageIcon { get; set; }

    [JsonProperty("qPreserveScrollPosition")]
    bool PreserveScrollPosition { get; set; }

    [JsonProperty("qShadowIntensity")]
    ShadowIntensity ShadowIntensity { get; set; }

    /// <summary>
    /// Activate and deactivate actions are separate ActionItemDef sequences, and nothing here
    /// requires either to be non-empty.
    /// </summary>
    [JsonProperty("qOnActivateActionItems")]
    IEnumerable<ActionItemDef> OnActivateActionItems { get; set; }

    [JsonProperty("qOnDeactivateActionItems")]
    IEnumerable<ActionItemDef> OnDeactivateActionItems { get; set; }

    [JsonProperty("qExtension")]
    String Extension { get; set; }

    [JsonProperty("qBackground")]
    BackgroundDef Background { get; set; }

    [JsonProperty("qMenuIcon")]
    bool MenuIcon { get; set; }

    /// <summary>
    /// ExtendedProperties and ExtendedValues are separate lists, and nothing here keeps them
    /// aligned by count or order.
    /// </summary>
    [JsonProperty("qExtendedProperties")]
    IEnumerable<ExtendedProperty> ExtendedProperties { get; set; }

    [JsonProperty("qExtendedValues")]
    IEnumerable<ExtendedValueDef> ExtendedValues { get; set; }

    [JsonProperty("qStateName")]
    String StateName { get; set; }
  }
  /// <summary>
  /// SCROLL_DEFAULT is -1, so the C# default of this enum (0) is SCROLL_CLASSIC, not
  /// SCROLL_DEFAULT.
  /// </summary>
  public enum ScrollStyle
  {
    SCROLL_DEFAULT = -1,
    SCROLL_CLASSIC = 0,
    SCROLL_SIX = 1,
    SCROLL_LIGHT = 2,
  }
  /// <summary>
  /// As with ScrollStyle, the -1 member SS_USER_PREF is not the default; an unset SelectionStyle
  /// reads as SS_CLASSIC (0).
  /// </summary>
  public enum SelectionStyle
  {
    SS_USER_PREF = -1,
    SS_CLASSIC = 0,
    SS_WINDOWS = 1,
    SS_CORNERTAG = 2,
    SS_LED = 3,
    SS_TUBE_1 = 4,
    SS_TUBE_2 = 5,
    SS_TUBE_3 = 6,
    SS_LED_CHECKBOX = 7,
  }
  public enum TabrowStyle
  {
    TRS_GLASS = 0,
    TRS_AIR = 1,
  }
  /// <summary>
  /// Values climb from SHADOW_NONE at 0 to SHADOW_INTENSE at 3, so numeric comparison follows
  /// intensity order.
  /// </summary>
  public enum ShadowIntensity
  {
    SHADOW_NONE = 0,
    SHADOW_SOFT = 1,
    SHADOW_MEDIUM = 2,
    SHADOW_INTENSE = 3,
  }
  /// <summary>
  /// TEXT_SEARCH_NONE is 5, not 0; an unset value reads as TEXT_SEARCH_WILDCARD.
  /// </summary>
  public enum TextSearchMode
  {
    TEXT_SEARCH_WILDCARD = 0,
    TEXT_SEARCH_FUZZY = 1,
    TEXT_SEARCH_NORMAL = 2,
    TEXT_SEARCH_ASSOCIATED = 3,
    TEXT_SEARCH_USE_PREVIOUS = 4,
    TEXT_SEARCH_NONE = 5,
  }
  public enum LogfileIOMode
  {
    LOGFILE_CLASSIC_OVERWRITE = 0,
    LOGFILE_DATE_NEWFILE = 1,
  }
  /// <summary>
  /// Every member has an explicit value, so reordering members here does not change any member's
  /// number.
  /// </summary>
  public enum ServerGracefulMode
  {
    SG_CLIENT_OR_NOTHING = 0,
    SG_CLIENT_OR_AUTO = 1,
    SG_AUTO = 2,
  }

  public enum ObjectCaptionStyle
  {
    OCS_PLAIN = 0,
    OCS_GLASS = 1,
    OCS_SIMPLIFIED_AIR = 2,
    OCS_SIMPLIFIED_GLASS = 3,
    OCS_SIMPLIFIED_TRANSPARENT = 4,
    OCS_SIMPLIFIED_LINE = 5,
  };
}
