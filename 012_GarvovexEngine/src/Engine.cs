/*
 * Defines five data-only settings types for a font, a colour area, printer options, document user
 * permissions and image presentation, which are read from and written to JSON with
 * Newtonsoft.Json. Every property is a plain get/set over a private backing field, with no
 * validation, change notification or logic that ties one property to another, so any value the
 * type allows is stored exactly as given. Each property carries a JsonProperty name with a q
 * prefix, and that string, not the C# name, is the key used in JSON. Field initializers supply the
 * values a new instance starts with. PrinterOptions holds Font instances in several slots, which
 * is the only place these types refer to one another.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Garvovex.Engine
{
	
	/// <summary>
	/// Text styling record made of a font name, a size and four style flags. A new instance starts
	/// as Arial at 9000 with every flag false. The setters accept anything, including a null or
	/// empty name or a zero or negative size.
	/// </summary>
	[ValueClass]
	public class Font : IFont
	{
		/// <summary>
		/// Renaming the C# property leaves the JSON key unchanged. Editing this string changes the
		/// key, and JSON written under the old key would no longer fill this property when read.
		/// </summary>
		[JsonProperty("qFontName")]
		public string FontName
		{
			get { return _fontName; }
			set { _fontName = value; }
		}
		/// <summary>
		/// Newtonsoft.Json builds the object with its parameterless constructor and then sets only
		/// the keys it finds. A JSON object that omits qFontName therefore keeps this Arial
		/// default.
		/// </summary>
		private string _fontName = "Arial";

		[JsonProperty("qPointSize1000")]
		public int PointSize1000
		{
			get { return _pointSize1000; }
			set { _pointSize1000 = value; }
		}
		/// <summary>
		/// The default is 9000, and the int holds whatever size it is given, with no scaling or
		/// range check in this class.
		/// </summary>
		private int _pointSize1000 = 9000;

		[JsonProperty("qUnderline")]
		public bool Underline
		{
			get { return _underline; }
			set { _underline = value; }
		}
		private bool _underline = false;

		/// <summary>
		/// Underline, Bold, Italic and DropShadow are independent flags. Any combination can be
		/// stored, including all four at once.
		/// </summary>
		[JsonProperty("qBold")]
		public bool Bold
		{
			get { return _bold; }
			set { _bold = value; }
		}
		private bool _bold = false;

		[JsonProperty("qItalic")]
		public bool Italic
		{
			get { return _italic; }
			set { _italic = value; }
		}
		private bool _italic = false;

		[JsonProperty("qDropShadow")]
		public bool DropShadow
		{
			get { return _dropShadow; }
			set { _dropShadow = value; }
		}
		private bool _dropShadow = false;
	}

	
	/// <summary>
	/// Describes how an area is filled: a mode, a fill direction, a fill pattern, two colours, a
	/// luminosity and an alpha.
	/// </summary>
	[ValueClass]
	public class ColorAreaDef : IColorAreaDef
	{
		[JsonProperty("qMode")]
		public ColorAreaMode Mode
		{
			get { return _mode; }
			set { _mode = value; }
		}
		/// <summary>
		/// Mode, FillDirection and FillPattern have no initializer. A new instance therefore holds
		/// the zero-numbered value of each enum until one is assigned or read from JSON.
		/// </summary>
		private ColorAreaMode _mode;

		[JsonProperty("qLuminosity")]
		public byte Luminosity
		{
			get { return _luminosity; }
			set { _luminosity = value; }
		}
		/// <summary>
		/// Luminosity and Alpha are bytes, so they can only hold 0 to 255. New instances start at
		/// 85 here and at 255, the byte maximum, for Alpha.
		/// </summary>
		private byte _luminosity = 85;

		[JsonProperty("qFillDirection")]
		public ColorAreaFillDirection FillDirection
		{
			get { return _fillDirection; }
			set { _fillDirection = value; }
		}
		private ColorAreaFillDirection _fillDirection;

		[JsonProperty("qFillPattern")]
		public ColorAreaFillPattern FillPattern
		{
			get { return _fillPattern; }
			set { _fillPattern = value; }
		}
		private ColorAreaFillPattern _fillPattern;

		[JsonProperty("qPrimaryCol")]
		public ColorDef PrimaryCol
		{
			get { return _primaryCol; }
			set { _primaryCol = value; }
		}
		/// <summary>
		/// PrimaryCol and SecondaryCol have no initializer and hold ColorDef's default until
		/// assigned. The class does not relate the two colours to FillPattern or FillDirection.
		/// </summary>
		private ColorDef _primaryCol;

		[JsonProperty("qSecondaryCol")]
		public ColorDef SecondaryCol
		{
			get { return _secondaryCol; }
			set { _secondaryCol = value; }
		}
		private ColorDef _secondaryCol;

		[JsonProperty("qAlpha")]
		public byte Alpha
		{
			get { return _alpha; }
			set { _alpha = value; }
		}
		private byte _alpha = 255;
	}

	
	/// <summary>
	/// Page setup for printing: orientation, margins, scaling, page counts, six header and footer
	/// slots with their fonts, heading and trailing text, images and printer choice. It is a flat
	/// set of independent values, and nothing here keeps related values consistent with each other.
	/// </summary>
	[ValueClass]
	public class PrinterOptions : IPrinterOptions
	{
		[JsonProperty("qLandscape")]
		public bool Landscape
		{
			get { return _landscape; }
			set { _landscape = value; }
		}
		private bool _landscape = false;

		[JsonProperty("qPrintCurrentSelectionPosition")]
		public PrintSelPos PrintCurrentSelectionPosition
		{
			get { return _printCurrentSelectionPosition; }
			set { _printCurrentSelectionPosition = value; }
		}
		/// <summary>
		/// The default is BOTTOM_OF_LAST_PAGE. SelectionStampFont, further down, has no initializer
		/// and starts null.
		/// </summary>
		private PrintSelPos _printCurrentSelectionPosition = PrintSelPos.BOTTOM_OF_LAST_PAGE;

		[JsonProperty("qShowTimeStamp")]
		public bool ShowTimeStamp
		{
			get { return _showTimeStamp; }
			set { _showTimeStamp = value; }
		}
		private bool _showTimeStamp = false;

		[JsonProperty("qShowWindowTitle")]
		public bool ShowWindowTitle
		{
			get { return _showWindowTitle; }
			set { _showWindowTitle = value; }
		}
		private bool _showWindowTitle = false;

		[JsonProperty("qMarginLeft")]
		public int MarginLeft
		{
			get { return _marginLeft; }
			set { _marginLeft = value; }
		}
		/// <summary>
		/// All four page margins default to 240, and MarginHeader and MarginFooter default to 120,
		/// half that. The class does not check that margins are non-negative or that they fit the
		/// page.
		/// </summary>
		private int _marginLeft = 240;

		[JsonProperty("qMarginTop")]
		public int MarginTop
		{
			get { return _marginTop; }
			set { _marginTop = value; }
		}
		private int _marginTop = 240;

		[JsonProperty("qMarginRight")]
		public int MarginRight
		{
			get { return _marginRight; }
			set { _marginRight = value; }
		}
		private int _marginRight = 240;

		[JsonProperty("qMarginBottom")]
		public int MarginBottom
		{
			get { return _marginBottom; }
			set { _marginBottom = value; }
		}
		private int _marginBottom = 240;

		[JsonProperty("qUseScale")]
		public bool UseScale
		{
			get { return _useScale; }
			set { _useScale = value; }
		}
		/// <summary>
		/// UseScale starts true with Scale at 100, while PagesX and PagesY start at 1. Both sets of
		/// values are stored side by side, and nothing in this class chooses between them.
		/// </summary>
		private bool _useScale = true;

		[JsonProperty("qScale")]
		public int Scale
		{
			get { return _scale; }
			set { _scale = value; }
		}
		private int _scale = 100;

		/// <summary>
		/// PagesX and PagesY accept zero or negative counts, since no check rejects them.
		/// </summary>
		[JsonProperty("qPagesX")]
		public int PagesX
		{
			get { return _pagesX; }
			set { _pagesX = value; }
		}
		private int _pagesX = 1;

		[JsonProperty("qPagesY")]
		public int PagesY
		{
			get { return _pagesY; }
			set { _pagesY = value; }
		}
		private int _pagesY = 1;

		[JsonProperty("qShowPageNumbers")]
		public bool ShowPageNumbers
		{
			get { return _showPageNumbers; }
			set { _showPageNumbers = value; }
		}
		private bool _showPageNumbers = false;

		[JsonProperty("qMarginHeader")]
		public int MarginHeader
		{
			get { return _marginHeader; }
			set { _marginHeader = value; }
		}
		private int _marginHeader = 120;

		[JsonProperty("qMarginFooter")]
		public int MarginFooter
		{
			get { return _marginFooter; }
			set { _marginFooter = value; }
		}
		private int _marginFooter = 120;

		/// <summary>
		/// The six header and footer fonts, HeadingTextFont, TrailingTextFont and
		/// SelectionStampFont all start null, so a fresh PrinterOptions carries no Font objects.
		/// The getter returns the same Font instance that was stored, so changing that Font's
		/// properties also changes what this PrinterOptions holds.
		/// </summary>
		[JsonProperty("qHeader_Left_Font")]
		public Font Header_Left_Font
		{
			get { return _header_Left_Font; }
			set { _header_Left_Font = value; }
		}
		private Font _header_Left_Font;

		[JsonProperty("qHeader_Center_Font")]
		public Font Header_Center_Font
		{
			get { return _header_Center_Font; }
			set { _header_Center_Font = value; }
		}
		private Font _header_Center_Font;

		[JsonProperty("qHeader_Right_Font")]
		public Font Header_Right_Font
		{
			get { return _header_Right_Font; }
			set { _header_Right_Font = value; }
		}
		private Font _header_Right_Font;

		[JsonProperty("qFooter_Left_Font")]
		public Font Footer_Left_Font
		{
			get { return _footer_Left_Font; }
			set { _footer_Left_Font = value; }
		}
		private Font _footer_Left_Font;

		[JsonProperty("qFooter_Center_Font")]
		public Font Footer_Center_Font
		{
			get { return _footer_Center_Font; }
			set { _footer_Center_Font = value; }
		}
		private Font _footer_Center_Font;

		[JsonProperty("qFooter_Right_Font")]
		public Font Footer_Right_Font
		{
			get { return _footer_Right_Font; }
			set { _footer_Right_Font = value; }
		}
		private Font _footer_Right_Font;

		/// <summary>
		/// Each Font slot has a matching bool ending in _UserSet. They are separate fields:
		/// assigning a Font does not set the flag, and setting the flag does not create a Font, so
		/// keeping them in step is up to the caller.
		/// </summary>
		[JsonProperty("qHeader_Left_Font_UserSet")]
		public bool Header_Left_Font_UserSet
		{
			get { return _header_Left_Font_UserSet; }
			set { _header_Left_Font_UserSet = value; }
		}
		private bool _header_Left_Font_UserSet;

		[JsonProperty("qHeader_Center_Font_UserSet")]
		public bool Header_Center_Font_UserSet
		{
			get { return _header_Center_Font_UserSet; }
			set { _header_Center_Font_UserSet = value; }
		}
		private bool _header_Center_Font_UserSet;

		[JsonProperty("qHeader_Right_Font_UserSet")]
		public bool Header_Right_Font_UserSet
		{
			get { return _header_Right_Font_UserSet; }
			set { _header_Right_Font_UserSet = value; }
		}
		private bool _header_Right_Font_UserSet;

		[JsonProperty("qFooter_Left_Font_UserSet")]
		public bool Footer_Left_Font_UserSet
		{
			get { return _footer_Left_Font_UserSet; }
			set { _footer_Left_Font_UserSet = value; }
		}
		private bool _footer_Left_Font_UserSet;

		[JsonProperty("qFooter_Center_Font_UserSet")]
		public bool Footer_Center_Font_UserSet
		{
			get { return _footer_Center_Font_UserSet; }
			set { _footer_Center_Font_UserSet = value; }
		}
		private bool _footer_Center_Font_UserSet;

		[JsonProperty("qFooter_Right_Font_UserSet")]
		public bool Footer_Right_Font_UserSet
		{
			get { return _footer_Right_Font_UserSet; }
			set { _footer_Right_Font_UserSet = value; }
		}
		private bool _footer_Right_Font_UserSet;

		/// <summary>
		/// The six header and footer texts, along with HeadingText, TrailingText,
		/// SelectedPaperFormat, SelectedPrinter and StrDevModeExtra, start null rather than empty.
		/// They are stored as given, without trimming or validation.
		/// </summary>
		[JsonProperty("qHeader_Left")]
		public string Header_Left
		{
			get { return _header_Left; }
			set { _header_Left = value; }
		}
		private string _header_Left;

		[JsonProperty("qHeader_Center")]
		public string Header_Center
		{
			get { return _header_Center; }
			set { _header_Center = value; }
		}
		private string _header_Center;

		[JsonProperty("qHeader_Right")]
		public string Header_Right
		{
			get { return _header_Right; }
			set { _header_Right = value; }
		}
		private string _header_Right;

		[JsonProperty("qFooter_Left")]
		public string Footer_Left
		{
			get { return _footer_Left; }
			set { _footer_Left = value; }
		}
		private string _footer_Left;

		[JsonProperty("qFooter_Center")]
		public string Footer_Center
		{
			get { return _footer_Center; }
			set { _footer_Center = value; }
		}
		private string _footer_Center;

		[JsonProperty("qFooter_Right")]
		public string Footer_Right
		{
			get { return _footer_Right; }
			set { _footer_Right = value; }
		}
		private string _footer_Right;

		[JsonProperty("qSelectedPaperFormat")]
		public string SelectedPaperFormat
		{
			get { return _selectedPaperFormat; }
			set { _selectedPaperFormat = value; }
		}
		private string _selectedPaperFormat;

		[JsonProperty("qSelectedPrinter")]
		public string SelectedPrinter
		{
			get { return _selectedPrinter; }
			set { _selectedPrinter = value; }
		}
		private string _selectedPrinter;

		[JsonProperty("qHeadingText")]
		public string HeadingText
		{
			get { return _headingText; }
			set { _headingText = value; }
		}
		private string _headingText;

		[JsonProperty("qHeadingTextFont")]
		public Font HeadingTextFont
		{
			get { return _headingTextFont; }
			set { _headingTextFont = value; }
		}
		private Font _headingTextFont;

		[JsonProperty("qHeadingTextFont_UserSet")]
		public bool HeadingTextFont_UserSet
		{
			get { return _headingTextFont_UserSet; }
			set { _headingTextFont_UserSet = value; }
		}
		private bool _headingTextFont_UserSet;

		[JsonProperty("qTrailingText")]
		public string TrailingText
		{
			get { return _trailingText; }
			set { _trailingText = value; }
		}
		private string _trailingText;

		[JsonProperty("qTrailingTextFont")]
		public Font TrailingTextFont
		{
			get { return _trailingTextFont; }
			set { _trailingTextFont = value; }
		}
		private Font _trailingTextFont;

		[JsonProperty("qTrailingTextFont_UserSet")]
		public bool TrailingTextFont_UserSet
		{
			get { return _trailingTextFont_UserSet; }
			set { _trailingTextFont_UserSet = value; }
		}
		private bool _trailingTextFont_UserSet;

		[JsonProperty("qImageArray")]
		public IEnumerable<PrinterImage> ImageArray
		{
			get { return _imageArray; }
			set { _imageArray = value; }
		}
		/// <summary>
		/// ImageArray keeps the very sequence it is given, without copying it, and starts null. A
		/// lazily evaluated sequence assigned here is enumerated afresh each time it is walked, so
		/// later changes in its source show up.
		/// </summary>
		private IEnumerable<PrinterImage> _imageArray;

		[JsonProperty("qSelectionStampFont")]
		public Font SelectionStampFont
		{
			get { return _selectionStampFont; }
			set { _selectionStampFont = value; }
		}
		private Font _selectionStampFont;

		[JsonProperty("qSheetPrintDrawBackGround")]
		public bool SheetPrintDrawBackGround
		{
			get { return _sheetPrintDrawBackGround; }
			set { _sheetPrintDrawBackGround = value; }
		}
		private bool _sheetPrintDrawBackGround;

		[JsonProperty("qStrDevModeExtra")]
		public string StrDevModeExtra
		{
			get { return _strDevModeExtra; }
			set { _strDevModeExtra = value; }
		}
		private string _strDevModeExtra;
	}

	
	/// <summary>
	/// Set of permission flags for a document user. Of its seventeen flags, eleven start true and
	/// six start false.
	/// </summary>
	[ValueClass]
	public class DocUserPermissions : IDocUserPermissions
	{
		[JsonProperty("qReduceData")]
		public bool ReduceData
		{
			get { return _reduceData; }
			set { _reduceData = value; }
		}
		/// <summary>
		/// Because keys missing from the JSON leave field initializers in place, a permissions
		/// object read from JSON that lists only some flags keeps true for every omitted flag among
		/// the eleven that default to true.
		/// </summary>
		private bool _reduceData = true;

		[JsonProperty("qAddSheet")]
		public bool AddSheet
		{
			get { return _addSheet; }
			set { _addSheet = value; }
		}
		private bool _addSheet = true;

		[JsonProperty("qEditScript")]
		public bool EditScript
		{
			get { return _editScript; }
			set { _editScript = value; }
		}
		private bool _editScript = true;

		[JsonProperty("qReload")]
		public bool Reload
		{
			get { return _reload; }
			set { _reload = value; }
		}
		private bool _reload = true;

		[JsonProperty("qPartialReload")]
		public bool PartialReload
		{
			get { return _partialReload; }
			set { _partialReload = value; }
		}
		private bool _partialReload = true;

		[JsonProperty("qEditModule")]
		public bool EditModule
		{
			get { return _editModule; }
			set { _editModule = value; }
		}
		private bool _editModule = true;

		[JsonProperty("qSaveApp")]
		public bool SaveApp
		{
			get { return _saveApp; }
			set { _saveApp = value; }
		}
		private bool _saveApp = true;

		[JsonProperty("qAccessAppProperties")]
		public bool AccessAppProperties
		{
			get { return _accessAppProperties; }
			set { _accessAppProperties = value; }
		}
		private bool _accessAppProperties = true;

		[JsonProperty("qMacroOverride")]
		public bool MacroOverride
		{
			get { return _macroOverride; }
			set { _macroOverride = value; }
		}
		/// <summary>
		/// MacroOverride has no initializer and starts false, unlike its neighbours. The same holds
		/// for the five flags after AccessTabRowProperties.
		/// </summary>
		private bool _macroOverride;

		[JsonProperty("qPromoteDemoteSheets")]
		public bool PromoteDemoteSheets
		{
			get { return _promoteDemoteSheets; }
			set { _promoteDemoteSheets = value; }
		}
		private bool _promoteDemoteSheets = true;

		[JsonProperty("qAllowExport")]
		public bool AllowExport
		{
			get { return _allowExport; }
			set { _allowExport = value; }
		}
		private bool _allowExport = true;

		[JsonProperty("qAccessTabRowProperties")]
		public bool AccessTabRowProperties
		{
			get { return _accessTabRowProperties; }
			set { _accessTabRowProperties = value; }
		}
		private bool _accessTabRowProperties = true;

		[JsonProperty("qShowAllSheetsAndObjects")]
		public bool ShowAllSheetsAndObjects
		{
			get { return _showAllSheetsAndObjects; }
			set { _showAllSheetsAndObjects = value; }
		}
		private bool _showAllSheetsAndObjects;

		[JsonProperty("qAdminSecurityOverride")]
		public bool AdminSecurityOverride
		{
			get { return _adminSecurityOverride; }
			set { _adminSecurityOverride = value; }
		}
		private bool _adminSecurityOverride;

		[JsonProperty("qAllowPrintAnyway")]
		public bool AllowPrintAnyway
		{
			get { return _allowPrintAnyway; }
			set { _allowPrintAnyway = value; }
		}
		private bool _allowPrintAnyway;

		[JsonProperty("qDisplayHiddenProgress")]
		public bool DisplayHiddenProgress
		{
			get { return _displayHiddenProgress; }
			set { _displayHiddenProgress = value; }
		}
		private bool _displayHiddenProgress;

		[JsonProperty("qInhibitUserReload")]
		public bool InhibitUserReload
		{
			get { return _inhibitUserReload; }
			set { _inhibitUserReload = value; }
		}
		private bool _inhibitUserReload;
	}

	
	/// <summary>
	/// Image placement settings: a CellImageStyle plus horizontal and vertical byte adjustments.
	/// </summary>
	[ValueClass]
	public class ImagePresentation : IImagePresentation
	{
		[JsonProperty("qImageStyle")]
		public CellImageStyle ImageStyle
		{
			get { return _imageStyle; }
			set { _imageStyle = value; }
		}
		/// <summary>
		/// ImageStyle and HorizontalAdjust have no initializer, so they start at their zero values.
		/// </summary>
		private CellImageStyle _imageStyle;

		[JsonProperty("qHorizontalAdjust")]
		public byte HorizontalAdjust
		{
			get { return _horizontalAdjust; }
			set { _horizontalAdjust = value; }
		}
		private byte _horizontalAdjust;

		[JsonProperty("qVerticalAdjust")]
		public byte VerticalAdjust
		{
			get { return _verticalAdjust; }
			set { _verticalAdjust = value; }
		}
		/// <summary>
		/// VerticalAdjust starts at 4. Both adjustments are bytes limited to 0 to 255, and the
		/// class adds no narrower limit.
		/// </summary>
		private byte _verticalAdjust = 4;
	}
}
