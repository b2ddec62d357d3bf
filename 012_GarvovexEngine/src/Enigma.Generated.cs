/* GENERATED CODE */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  /// <summary>
  /// Each member is a get/set pair whose JsonProperty string fixes the JSON key that Newtonsoft
  /// reads and writes for it. The C# name can be renamed freely, but changing the string stops the
  /// member from matching JSON written under the old key. Keys follow the pattern "q" plus the
  /// property name: VBModule maps to "qVBModule", and CreateSearchIndexOnReload maps to
  /// "qCreateSearchIndexOnReload".
  /// </summary>
  [ValueClass]
  public interface IDocProperties
  {
    [JsonProperty("qVBModule")]
    string VBModule { get; set; }
    /// <summary>
    /// CurrentFileFormat and PreviousFileFormat (further down) are separate int keys. Nothing in
    /// these declarations copies one into the other when a value changes.
    /// </summary>
    [JsonProperty("qCurrentFileFormat")]
    int CurrentFileFormat { get; set; }
    /// <summary>
    /// Declared as byte, unlike the bool flags around it, so it holds 0 to 255. A JSON number such
    /// as 300 cannot be stored here, and Newtonsoft reports an error instead of truncating it.
    /// </summary>
    [JsonProperty("qSaveCompressed")]
    byte SaveCompressed { get; set; }
    /// <summary>
    /// A double with no range stated here. Any limits on the zoom value must come from the code
    /// that sets or reads it.
    /// </summary>
    [JsonProperty("qZoomLevel")]
    double ZoomLevel { get; set; }
    [JsonProperty("qUsePassiveFtp")]
    bool UsePassiveFtp { get; set; }
    [JsonProperty("qIgnoreInfoLost")]
    bool IgnoreInfoLost { get; set; }
    [JsonProperty("qGenerateLogfile")]
    bool GenerateLogfile { get; set; }
    [JsonProperty("qWindowTitle")]
    string WindowTitle { get; set; }
    [JsonProperty("qMyWorkingDirectory")]
    string MyWorkingDirectory { get; set; }
    /// <summary>
    /// The three OpenPic members are int rather than bool, so their JSON carries numbers. Code that
    /// treats them as on/off has to choose its own meaning for values other than 0 and 1.
    /// </summary>
    [JsonProperty("qOpenPicTimeout")]
    int OpenPicTimeout { get; set; }
    [JsonProperty("qOpenPicCloseOnClick")]
    int OpenPicCloseOnClick { get; set; }
    [JsonProperty("qOpenPicCloseWhenLoaded")]
    int OpenPicCloseWhenLoaded { get; set; }
    [JsonProperty("qDynamicReduceData")]
    bool DynamicReduceData { get; set; }
    [JsonProperty("qScript")]
    string Script { get; set; }
    [JsonProperty("qCovertScriptPassword")]
    string CovertScriptPassword { get; set; }
    [JsonProperty("qCovertScript")]
    string CovertScript { get; set; }
    [JsonProperty("qHideUnavailableMenuOptions")]
    bool HideUnavailableMenuOptions { get; set; }
    [JsonProperty("qDefaultExportCharset")]
    int DefaultExportCharset { get; set; }
    [JsonProperty("qScriptingEngine")]
    int ScriptingEngine { get; set; }
    /// <summary>
    /// Font-typed members are reference values. When the key is absent, the member keeps whatever
    /// the implementing object already held, which may be null, so readers must check for it.
    /// </summary>
    [JsonProperty("qTabRowActiveFont")]
    Font TabRowActiveFont { get; set; }
    [JsonProperty("qTabRowInactiveFont")]
    Font TabRowInactiveFont { get; set; }
    [JsonProperty("qTabRowBgColor")]
    ColorAreaDef TabRowBgColor { get; set; }
    [JsonProperty("qPrintSheetSettings")]
    PrinterOptions PrintSheetSettings { get; set; }
    [JsonProperty("qTableViewerPrintSettings")]
    PrinterOptions TableViewerPrintSettings { get; set; }
    [JsonProperty("qProhibitBinaryLoad")]
    bool ProhibitBinaryLoad { get; set; }
    /// <summary>
    /// LastReloadTimeAsString, LastReloadTime, UtcLastReloadTime and LastReloadTimeAsISOString are
    /// four independent keys. No declaration keeps them consistent, so writing one leaves the
    /// others unchanged.
    /// </summary>
    [JsonProperty("qLastReloadTimeAsString")]
    string LastReloadTimeAsString { get; set; }
    [JsonProperty("qLastReloadTime")]
    double LastReloadTime { get; set; }
    [JsonProperty("qCreator")]
    string Creator { get; set; }
    [JsonProperty("qAuthor")]
    string Author { get; set; }
    [JsonProperty("qFreeDays")]
    int FreeDays { get; set; }
    [JsonProperty("qWarningDays")]
    int WarningDays { get; set; }
    [JsonProperty("qSaveAsPrim")]
    bool SaveAsPrim { get; set; }
    [JsonProperty("qWasSavedAsPrim")]
    bool WasSavedAsPrim { get; set; }
    [JsonProperty("qFileName")]
    string FileName { get; set; }
    [JsonProperty("qMyFileType")]
    int MyFileType { get; set; }
    /// <summary>
    /// Points to the permissions contract declared later in this file, so the permission flags
    /// arrive as a nested JSON object under "qUserPermissions".
    /// </summary>
    [JsonProperty("qUserPermissions")]
    DocUserPermissions UserPermissions { get; set; }
    /// <summary>
    /// A single ColorAreaDef. SelectionFgColor and SelectionBgColor further down are declared as
    /// sequences of the same type.
    /// </summary>
    [JsonProperty("qBkgColor")]
    ColorAreaDef BkgColor { get; set; }
    [JsonProperty("qSelectionStyle")]
    SelectionStyle SelectionStyle { get; set; }
    [JsonProperty("qSelectionColors")]
    int SelectionColors { get; set; }
    [JsonProperty("qShowTabRow")]
    bool ShowTabRow { get; set; }
    [JsonProperty("qBkgImageSettings")]
    ImagePresentation BkgImageSettings { get; set; }
    [JsonProperty("qUseBkgImage")]
    bool UseBkgImage { get; set; }
    [JsonProperty("qUseWallpaperColor")]
    bool UseWallpaperColor { get; set; }
    /// <summary>
    /// WallpaperPic, OpeningPic and OpeningSound share the Blob type. Each still has its own key,
    /// and any of them may be missing from a given JSON object.
    /// </summary>
    [JsonProperty("qWallpaperPic")]
    Blob WallpaperPic { get; set; }
    [JsonProperty("qOpeningPic")]
    Blob OpeningPic { get; set; }
    [JsonProperty("qOpeningSound")]
    Blob OpeningSound { get; set; }
    /// <summary>
    /// Sequence members are IEnumerable&lt;T&gt;, so callers get only enumeration, with no count or
    /// index. A caller must allow for null when the key never arrived, and for an empty list when
    /// it did.
    /// </summary>
    [JsonProperty("qColorMap")]
    IEnumerable<ColorAreaDef> ColorMap { get; set; }
    [JsonProperty("qCaptionFrame")]
    FrameDef CaptionFrame { get; set; }
    [JsonProperty("qHasTableOriginOfFields")]
    bool HasTableOriginOfFields { get; set; }
    [JsonProperty("qReloadTimeObsololete")]
    string ReloadTimeObsololete { get; set; }
    /// <summary>
    /// SavedSize and SavedMaximized are stored under separate keys. A maximized flag does not clear
    /// or replace the saved rectangle.
    /// </summary>
    [JsonProperty("qSavedSize")]
    Rect SavedSize { get; set; }
    [JsonProperty("qSavedMaximized")]
    bool SavedMaximized { get; set; }
    [JsonProperty("qScriptLastOdbcSource")]
    string ScriptLastOdbcSource { get; set; }
    [JsonProperty("qScriptLastOdbcUserName")]
    string ScriptLastOdbcUserName { get; set; }
    [JsonProperty("qScriptLastOdbcPassword")]
    string ScriptLastOdbcPassword { get; set; }
    [JsonProperty("qScriptLastOleDbSource")]
    string ScriptLastOleDbSource { get; set; }
    [JsonProperty("qScriptLastOleDbUserName")]
    string ScriptLastOleDbUserName { get; set; }
    [JsonProperty("qScriptLastOleDbPassword")]
    string ScriptLastOleDbPassword { get; set; }
    /// <summary>
    /// ScriptTabPositions, ScriptTabXScrollPositions and ScriptTabYScrollPositions are three
    /// parallel int lists. Nothing here forces them to have the same length, so code that pairs
    /// them by index must handle lists of unequal length.
    /// </summary>
    [JsonProperty("qScriptTabPositions")]
    IEnumerable<int> ScriptTabPositions { get; set; }
    [JsonProperty("qScriptTabXScrollPositions")]
    IEnumerable<int> ScriptTabXScrollPositions { get; set; }
    [JsonProperty("qScriptTabYScrollPositions")]
    IEnumerable<int> ScriptTabYScrollPositions { get; set; }
    /// <summary>
    /// The hidden script and the VB module each keep their position and scroll offsets as single
    /// ints, not as lists like the script tabs above.
    /// </summary>
    [JsonProperty("qHiddenScriptPos")]
    int HiddenScriptPos { get; set; }
    [JsonProperty("qHiddenScriptXScrollPos")]
    int HiddenScriptXScrollPos { get; set; }
    [JsonProperty("qHiddenScriptYScrollPos")]
    int HiddenScriptYScrollPos { get; set; }
    [JsonProperty("qVBModulePos")]
    int VBModulePos { get; set; }
    [JsonProperty("qVBModuleXScrollPos")]
    int VBModuleXScrollPos { get; set; }
    [JsonProperty("qVBModuleYScrollPos")]
    int VBModuleYScrollPos { get; set; }
    [JsonProperty("qScriptWantsExe")]
    bool ScriptWantsExe { get; set; }
    [JsonProperty("qScriptWantsDbWrite")]
    bool ScriptWantsDbWrite { get; set; }
    [JsonProperty("qCurrentBookmark")]
    string CurrentBookmark { get; set; }
    [JsonProperty("qCurrentCompression")]
    int CurrentCompression { get; set; }
    [JsonProperty("qInheritedAccess")]
    bool InheritedAccess { get; set; }
    [JsonProperty("qLocaleInfo")]
    LocaleInfo LocaleInfo { get; set; }
    [JsonProperty("qHasWorkingDirectory")]
    bool HasWorkingDirectory { get; set; }
    [JsonProperty("qIsPurged")]
    bool IsPurged { get; set; }
    [JsonProperty("qContact")]
    string Contact { get; set; }
    [JsonProperty("qCovertScriptAccessForThisSession")]
    bool CovertScriptAccessForThisSession { get; set; }
    [JsonProperty("qTimerPollInterval")]
    int TimerPollInterval { get; set; }
    /// <summary>
    /// Enum-typed members such as BookmarkSortOrder go through Newtonsoft's usual enum handling. A
    /// JSON value that maps to no member of the enum makes reading fail.
    /// </summary>
    [JsonProperty("qBookmarkSortOrder")]
    BookmarkSortOrder BookmarkSortOrder { get; set; }
    [JsonProperty("qScriptTabActiveTab")]
    int ScriptTabActiveTab { get; set; }
    [JsonProperty("qModuleSystemAccessIntended")]
    int ModuleSystemAccessIntended { get; set; }
    [JsonProperty("qPreviousFileFormat")]
    int PreviousFileFormat { get; set; }
    [JsonProperty("qInhibitAggressiveQvdCleaning")]
    bool InhibitAggressiveQvdCleaning { get; set; }
    /// <summary>
    /// Alerts and the three default PopupProperties members below are independent keys. An empty
    /// alert list still leaves DefaultAlertPopupProperties as whatever was read or already set.
    /// </summary>
    [JsonProperty("qAlerts")]
    IEnumerable<Alert> Alerts { get; set; }
    [JsonProperty("qDefaultAlertPopupProperties")]
    PopupProperties DefaultAlertPopupProperties { get; set; }
    [JsonProperty("qDefaultHelpPopupProperties")]
    PopupProperties DefaultHelpPopupProperties { get; set; }
    [JsonProperty("qDefaultBookmarkPopupProperties")]
    PopupProperties DefaultBookmarkPopupProperties { get; set; }
    [JsonProperty("qLastReduceTime")]
    double LastReduceTime { get; set; }
    [JsonProperty("qStrictDynamicReduction")]
    bool StrictDynamicReduction { get; set; }
    [JsonProperty("qCompatibleFractile")]
    bool CompatibleFractile { get; set; }
    [JsonProperty("qSuppressScriptProgressButtons")]
    bool SuppressScriptProgressButtons { get; set; }
    [JsonProperty("qDisablePopupMenus")]
    bool DisablePopupMenus { get; set; }
    /// <summary>
    /// SelectionFgColor and SelectionBgColor are separate sequences. Nothing ties their lengths
    /// together or to SelectionColors, which is a single int.
    /// </summary>
    [JsonProperty("qSelectionFgColor")]
    IEnumerable<ColorAreaDef> SelectionFgColor { get; set; }
    [JsonProperty("qSelectionBgColor")]
    IEnumerable<ColorAreaDef> SelectionBgColor { get; set; }
    [JsonProperty("qObjectCaptionStyle")]
    ObjectCaptionStyle ObjectCaptionStyle { get; set; }
    [JsonProperty("qDefaultTheme")]
    string DefaultTheme { get; set; }
    [JsonProperty("qDisableLayoutUndo")]
    bool DisableLayoutUndo { get; set; }
    /// <summary>
    /// ClientGracefulMode and ServerGracefulMode have distinct types, so a value of one cannot be
    /// assigned to the other without conversion.
    /// </summary>
    [JsonProperty("qClientGracefulMode")]
    ClientGracefulMode ClientGracefulMode { get; set; }
    [JsonProperty("qServerGracefulMode")]
    ServerGracefulMode ServerGracefulMode { get; set; }
    [JsonProperty("qAllowServerBookmarks")]
    bool AllowServerBookmarks { get; set; }
    [JsonProperty("qAllowServerAlerts")]
    bool AllowServerAlerts { get; set; }
    [JsonProperty("qAllowServerObjects")]
    bool AllowServerObjects { get; set; }
    [JsonProperty("qAllowServerReports")]
    bool AllowServerReports { get; set; }
    [JsonProperty("qTxBuFont")]
    Font TxBuFont { get; set; }
    /// <summary>
    /// The C# name here begins in lower case, and the key keeps that case as "qbreakpointList". The
    /// "q" plus name pattern still holds exactly.
    /// </summary>
    [JsonProperty("qbreakpointList")]
    IEnumerable<EditorBreakpoint> breakpointList { get; set; }
    [JsonProperty("qIdleSecondsBeforeClose")]
    int IdleSecondsBeforeClose { get; set; }
    [JsonProperty("qElapsedSecondsBeforeClose")]
    int ElapsedSecondsBeforeClose { get; set; }
    /// <summary>
    /// The AllowServer... flags are each a separate bool key. Setting one, for example
    /// AllowServerCharts, has no effect on the others through these declarations.
    /// </summary>
    [JsonProperty("qAllowServerCharts")]
    bool AllowServerCharts { get; set; }
    [JsonProperty("qAllowServerListBoxes")]
    bool AllowServerListBoxes { get; set; }
    [JsonProperty("qAllowServerMultiBoxes")]
    bool AllowServerMultiBoxes { get; set; }
    [JsonProperty("qAllowServerTableBoxes")]
    bool AllowServerTableBoxes { get; set; }
    [JsonProperty("qAllowServerTextObjects")]
    bool AllowServerTextObjects { get; set; }
    [JsonProperty("qAllowServerStatisticsBoxes")]
    bool AllowServerStatisticsBoxes { get; set; }
    [JsonProperty("qAllowServerButtons")]
    bool AllowServerButtons { get; set; }
    [JsonProperty("qAllowServerInputBoxes")]
    bool AllowServerInputBoxes { get; set; }
    [JsonProperty("qAllowServerSliders")]
    bool AllowServerSliders { get; set; }
    [JsonProperty("qAllowServerLineArrows")]
    bool AllowServerLineArrows { get; set; }
    [JsonProperty("qAllowServerCurrentSelectionBoxes")]
    bool AllowServerCurrentSelectionBoxes { get; set; }
    [JsonProperty("qAllowServerBookmarkObjects")]
    bool AllowServerBookmarkObjects { get; set; }
    [JsonProperty("qModulePassword")]
    string ModulePassword { get; set; }
    [JsonProperty("qInitialSelection")]
    bool InitialSelection { get; set; }
    [JsonProperty("qTabrowStyle")]
    TabrowStyle TabrowStyle { get; set; }
    [JsonProperty("qAllowServerSheets")]
    bool AllowServerSheets { get; set; }
    [JsonProperty("qScriptLastCustomSource")]
    string ScriptLastCustomSource { get; set; }
    [JsonProperty("qScriptLastCustomUserName")]
    string ScriptLastCustomUserName { get; set; }
    [JsonProperty("qScriptLastCustomPassword")]
    string ScriptLastCustomPassword { get; set; }
    [JsonProperty("qPublisherSchedule")]
    PublisherSchedule PublisherSchedule { get; set; }
    [JsonProperty("qThumbNailSettings")]
    ThumbNailSettings ThumbNailSettings { get; set; }
    /// <summary>
    /// The four ActionItemDef lists are kept under separate keys. Moving an item from one list to
    /// another changes which key it is serialized under.
    /// </summary>
    [JsonProperty("qOnOpenActionItems")]
    IEnumerable<ActionItemDef> OnOpenActionItems { get; set; }
    [JsonProperty("qOnSelectionActionItems")]
    IEnumerable<ActionItemDef> OnSelectionActionItems { get; set; }
    [JsonProperty("qOnPostReloadActionItems")]
    IEnumerable<ActionItemDef> OnPostReloadActionItems { get; set; }
    [JsonProperty("qOnPostReduceDataActionItems")]
    IEnumerable<ActionItemDef> OnPostReduceDataActionItems { get; set; }
    [JsonProperty("qEnablePushFromServer")]
    bool EnablePushFromServer { get; set; }
    [JsonProperty("qAllowServerSearchObjects")]
    bool AllowServerSearchObjects { get; set; }
    [JsonProperty("qEnableDynamicDataUpdate")]
    bool EnableDynamicDataUpdate { get; set; }
    [JsonProperty("qLogfileIOMode")]
    LogfileIOMode LogfileIOMode { get; set; }
    /// <summary>
    /// Value-typed members such as this double cannot be null. If the JSON supplies null for them,
    /// Newtonsoft raises an error instead of storing a default.
    /// </summary>
    [JsonProperty("qUtcLastReloadTime")]
    double UtcLastReloadTime { get; set; }
    [JsonProperty("qUseAjaxUI")]
    bool UseAjaxUI { get; set; }
    [JsonProperty("qClearedForNamedUserDocumentCal")]
    bool ClearedForNamedUserDocumentCal { get; set; }
    [JsonProperty("qNotClearedForNamedUserDocumentCalReason")]
    string NotClearedForNamedUserDocumentCalReason { get; set; }
    [JsonProperty("qUseMetaSectionAccessNames")]
    bool UseMetaSectionAccessNames { get; set; }
    /// <summary>
    /// A byte like SaveCompressed, limited to 0 to 255. An alpha of 128 fits, while 256 fails to
    /// deserialize.
    /// </summary>
    [JsonProperty("qSelectionAlpha")]
    byte SelectionAlpha { get; set; }
    [JsonProperty("qDefaultTextSearchMode")]
    TextSearchMode DefaultTextSearchMode { get; set; }
    [JsonProperty("qLineage")]
    IEnumerable<LineageInfo> Lineage { get; set; }
    [JsonProperty("qOEMProtected")]
    bool OEMProtected { get; set; }
    /// <summary>
    /// The key keeps the underscore and capitals of the property name exactly, so it is "qOEM_IDS".
    /// </summary>
    [JsonProperty("qOEM_IDS")]
    IEnumerable<string> OEM_IDS { get; set; }
    /// <summary>
    /// StateNames, Extensions and ExtensionDescriptions are independent string lists. Pairing
    /// Extensions with ExtensionDescriptions by position is not enforced here.
    /// </summary>
    [JsonProperty("qStateNames")]
    IEnumerable<string> StateNames { get; set; }
    [JsonProperty("qExtensions")]
    IEnumerable<string> Extensions { get; set; }
    [JsonProperty("qExtensionDescriptions")]
    IEnumerable<string> ExtensionDescriptions { get; set; }
    [JsonProperty("qAllowServerAnnotation")]
    bool AllowServerAnnotation { get; set; }
    [JsonProperty("qLastReloadTimeAsISOString")]
    string LastReloadTimeAsISOString { get; set; }
    [JsonProperty("qUtcLastSaveTime")]
    double UtcLastSaveTime { get; set; }
    [JsonProperty("qLastSaveTimeAsString")]
    string LastSaveTimeAsString { get; set; }
    [JsonProperty("qLastSaveTime")]
    double LastSaveTime { get; set; }
    [JsonProperty("qAppProperties")]
    NxAppProperties AppProperties { get; set; }
    [JsonProperty("qLocalizedMainSection")]
    string LocalizedMainSection { get; set; }
    [JsonProperty("qFavoriteVariables")]
    IEnumerable<string> FavoriteVariables { get; set; }
    [JsonProperty("qSearchFields")]
    IEnumerable<string> SearchFields { get; set; }
    /// <summary>
    /// Unlike SearchFields, which holds strings, GreynessFields holds ints, so its JSON array must
    /// contain numbers.
    /// </summary>
    [JsonProperty("qGreynessFields")]
    IEnumerable<int> GreynessFields { get; set; }
    [JsonProperty("qCompatibelPivotCalcMode")]
    bool CompatibelPivotCalcMode { get; set; }
    [JsonProperty("qCreateSearchIndexOnReload")]
    bool CreateSearchIndexOnReload { get; set; }
  }
  /// <summary>
  /// Seventeen bool flags, each bound to its own "q"-prefixed key. Because bool is a value type, a
  /// JSON null for any flag makes Newtonsoft fail. An absent key leaves the flag at the
  /// implementing object's current value, which is false for a bool that was never assigned.
  /// </summary>
  [ValueClass]
  public interface IDocUserPermissions
  {
    [JsonProperty("qReduceData")]
    bool ReduceData { get; set; }
    [JsonProperty("qAddSheet")]
    bool AddSheet { get; set; }
    [JsonProperty("qEditScript")]
    bool EditScript { get; set; }
    [JsonProperty("qReload")]
    bool Reload { get; set; }
    [JsonProperty("qPartialReload")]
    bool PartialReload { get; set; }
    [JsonProperty("qEditModule")]
    bool EditModule { get; set; }
    [JsonProperty("qSaveApp")]
    bool SaveApp { get; set; }
    [JsonProperty("qAccessAppProperties")]
    bool AccessAppProperties { get; set; }
    [JsonProperty("qMacroOverride")]
    bool MacroOverride { get; set; }
    [JsonProperty("qPromoteDemoteSheets")]
    bool PromoteDemoteSheets { get; set; }
    [JsonProperty("qAllowExport")]
    bool AllowExport { get; set; }
    [JsonProperty("qAccessTabRowProperties")]
    bool AccessTabRowProperties { get; set; }
    [JsonProperty("qShowAllSheetsAndObjects")]
    bool ShowAllSheetsAndObjects { get; set; }
    [JsonProperty("qAdminSecurityOverride")]
    bool AdminSecurityOverride { get; set; }
    [JsonProperty("qAllowPrintAnyway")]
    bool AllowPrintAnyway { get; set; }
    [JsonProperty("qDisplayHiddenProgress")]
    bool DisplayHiddenProgress { get; set; }
    [JsonProperty("qInhibitUserReload")]
    bool InhibitUserReload { get; set; }
  }

  /// <summary>
  /// A plain pair of strings. Either string may be null if the JSON omits it or sends null for it.
  /// </summary>
  [ValueClass]
  public interface IExtendedProperty
  {
    [JsonProperty("qName")]
    string Name { get; set; }
    [JsonProperty("qValue")]
    string Value { get; set; }
  }
  /// <summary>
  /// PropertiesFor takes the target type name as a plain string. The compiler does not check it, so
  /// renaming or moving that type leaves this argument stale.
  /// </summary>
  [ValueClass]
  [PropertiesFor("Garvovex.Engine.Legacy.ExtendedValue")]
  public interface IExtendedValueDef
  {
    [JsonProperty("qName")]
    string Name { get; set; }
    /// <summary>
    /// The key "qValue" is the same as in IExtendedProperty, but here it maps to StringExpr instead
    /// of string. The same key name therefore expects a different JSON shape depending on which
    /// contract is being read.
    /// </summary>
    [JsonProperty("qValue")]
    StringExpr Value { get; set; }
  }

  /// <summary>
  /// Describes a font as a name, an int size and four style flags. It is a separate declaration
  /// from the Font type used by the document properties above.
  /// </summary>
  [ValueClass]
  public interface IFont
  {
    [JsonProperty("qFontName")]
    string FontName { get; set; }
    /// <summary>
    /// An int, so only whole numbers are held under "qPointSize1000".
    /// </summary>
    [JsonProperty("qPointSize1000")]
    int PointSize1000 { get; set; }
    /// <summary>
    /// The four style flags are independent bools, so any combination is valid. For example, Bold
    /// and Italic can both be true while Underline and DropShadow are false.
    /// </summary>
    [JsonProperty("qUnderline")]
    bool Underline { get; set; }
    [JsonProperty("qBold")]
    bool Bold { get; set; }
    [JsonProperty("qItalic")]
    bool Italic { get; set; }
    [JsonProperty("qDropShadow")]
    bool DropShadow { get; set; }
  }

}
