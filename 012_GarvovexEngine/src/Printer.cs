/*
 * Declares printer settings carried as JSON: an image record with data and a name, the full
 * options set for page layout, headers, footers and fonts, and the enum that places the selection
 * stamp. The options hold a sequence of PrinterImage values and pick the stamp position through
 * PrintSelPos. Each property is independent, and no member enforces margins, scale or page counts.
 */
using System;
using System.Collections.Generic;
using Garvovex.Engine.Internal;
using Newtonsoft.Json;

namespace Garvovex.Engine
{
  [ValueClass]
  public interface  IPrinterImage  
  {
    [JsonProperty("qImg")]
    Blob Img { get; set; }
    [JsonProperty("qName")]
    String Name { get; set; }
  }

  [ValueClass]
  public interface  IPrinterOptions  
  {
    [JsonProperty("qLandscape")]
    bool Landscape { get; set; }
    [JsonProperty("qPrintCurrentSelectionPosition")]
    PrintSelPos PrintCurrentSelectionPosition { get; set; }
    [JsonProperty("qShowTimeStamp")]
    bool ShowTimeStamp { get; set; }
    [JsonProperty("qShowWindowTitle")]
    bool ShowWindowTitle { get; set; }
    /// <summary>
    /// Margins are plain ints with no unit or range fixed by this interface; MarginHeader and
    /// MarginFooter are separate from the four page margins.
    /// </summary>
    [JsonProperty("qMarginLeft")]
    int MarginLeft { get; set; }
    [JsonProperty("qMarginTop")]
    int MarginTop { get; set; }
    [JsonProperty("qMarginRight")]
    int MarginRight { get; set; }
    [JsonProperty("qMarginBottom")]
    int MarginBottom { get; set; }
    /// <summary>
    /// UseScale and Scale are stored separately from PagesX and PagesY, and nothing here relates
    /// them.
    /// </summary>
    [JsonProperty("qUseScale")]
    bool UseScale { get; set; }
    [JsonProperty("qScale")]
    int Scale { get; set; }
    [JsonProperty("qPagesX")]
    int PagesX { get; set; }
    [JsonProperty("qPagesY")]
    int PagesY { get; set; }
    [JsonProperty("qShowPageNumbers")]
    bool ShowPageNumbers { get; set; }
    [JsonProperty("qMarginHeader")]
    int MarginHeader { get; set; }
    [JsonProperty("qMarginFooter")]
    int MarginFooter { get; set; }
    /// <summary>
    /// Each header and footer slot has a Font, a matching _UserSet bool further down and a text
    /// string after that; the three are tied together only by naming.
    /// </summary>
    [JsonProperty("qHeader_Left_Font")]
    Font Header_Left_Font { get; set; }
    [JsonProperty("qHeader_Center_Font")]
    Font Header_Center_Font { get; set; }
    [JsonProperty("qHeader_Right_Font")]
    Font Header_Right_Font { get; set; }
    [JsonProperty("qFooter_Left_Font")]
    Font Footer_Left_Font { get; set; }
    [JsonProperty("qFooter_Center_Font")]
    Font Footer_Center_Font { get; set; }
    [JsonProperty("qFooter_Right_Font")]
    Font Footer_Right_Font { get; set; }
    [JsonProperty("qHeader_Left_Font_UserSet")]
    bool Header_Left_Font_UserSet { get; set; }
    [JsonProperty("qHeader_Center_Font_UserSet")]
    bool Header_Center_Font_UserSet { get; set; }
    [JsonProperty("qHeader_Right_Font_UserSet")]
    bool Header_Right_Font_UserSet { get; set; }
    [JsonProperty("qFooter_Left_Font_UserSet")]
    bool Footer_Left_Font_UserSet { get; set; }
    [JsonProperty("qFooter_Center_Font_UserSet")]
    bool Footer_Center_Font_UserSet { get; set; }
    [JsonProperty("qFooter_Right_Font_UserSet")]
    bool Footer_Right_Font_UserSet { get; set; }
    [JsonProperty("qHeader_Left")]
    String Header_Left { get; set; }
    [JsonProperty("qHeader_Center")]
    String Header_Center { get; set; }
    [JsonProperty("qHeader_Right")]
    String Header_Right { get; set; }
    [JsonProperty("qFooter_Left")]
    String Footer_Left { get; set; }
    [JsonProperty("qFooter_Center")]
    String Footer_Center { get; set; }
    [JsonProperty("qFooter_Right")]
    String Footer_Right { get; set; }
    [JsonProperty("qSelectedPaperFormat")]
    String SelectedPaperFormat { get; set; }
    [JsonProperty("qSelectedPrinter")]
    String SelectedPrinter { get; set; }
    /// <summary>
    /// Heading and trailing text follow the same text, font and _UserSet pattern as the header and
    /// footer slots.
    /// </summary>
    [JsonProperty("qHeadingText")]
    String HeadingText { get; set; }
    [JsonProperty("qHeadingTextFont")]
    Font HeadingTextFont { get; set; }
    [JsonProperty("qHeadingTextFont_UserSet")]
    bool HeadingTextFont_UserSet { get; set; }
    [JsonProperty("qTrailingText")]
    String TrailingText { get; set; }
    [JsonProperty("qTrailingTextFont")]
    Font TrailingTextFont { get; set; }
    [JsonProperty("qTrailingTextFont_UserSet")]
    bool TrailingTextFont_UserSet { get; set; }
    /// <summary>
    /// ImageArray may hold any number of images, including none.
    /// </summary>
    [JsonProperty("qImageArray")]
    IEnumerable<PrinterImage> ImageArray { get; set; }
    [JsonProperty("qSelectionStampFont")]
    Font SelectionStampFont { get; set; }
    [JsonProperty("qSheetPrintDrawBackGround")]
    bool SheetPrintDrawBackGround { get; set; }
    [JsonProperty("qStrDevModeExtra")]
    String StrDevModeExtra { get; set; }
  }

  /// <summary>
  /// NO_SELECTION is 0, so an unset PrintCurrentSelectionPosition reads as NO_SELECTION.
  /// </summary>
  public enum PrintSelPos
  {
    NO_SELECTION = 0,
    TOP_OF_FIRST_PAGE = 1,
    TOP_OF_ALL_PAGES = 2,
    BOTTOM_OF_ALL_PAGES = 3,
    BOTTOM_OF_LAST_PAGE = 4,
  }
}
