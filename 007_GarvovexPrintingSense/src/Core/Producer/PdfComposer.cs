/*
 * Builds a PDF with Aspose.Pdf from a content tree whose root is a PDF document node. Each slide
 * node becomes one page whose size and margins are converted from millimetres to points, and the
 * slide's children are drawn in ascending z-index order. Image nodes are placed with raw PDF
 * content operators: save the graphics state, apply a scaling matrix, draw the image, restore the
 * state. Text nodes carry HTML that is rewritten: link hosts become ASCII, font sizes are scaled,
 * and underline and bold tags inherit the font size. The HTML is then sanitized to a small tag
 * list and placed in a floating box. The locale font stacks built in the constructor choose an
 * installed font for text in certain languages.
 */
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Sense.Core.Trees.Content.Pdf;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Util;
using Garvovex.Printing.Sense.Core.Util;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using HtmlSanitizer = Ganss.XSS.HtmlSanitizer;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Media;
using System.Windows.Markup;
using Color = System.Drawing.Color;
using FontStyle = Aspose.Pdf.Text.FontStyles;
using Image = System.Drawing.Image;
using Rectangle = Aspose.Pdf.Rectangle;

namespace Garvovex.Printing.Sense.Core.Producer
{
    public class PdfComposer : IComposer
    {
        /// <summary>
        /// 72 points per inch divided by 25.4 mm per inch; for example, a 210 mm page width becomes
        /// about 595.3 pt.
        /// </summary>
        private const float MillimeterToPointCoeff = 2.8346457f;

        private readonly HtmlSanitizer _htmlSanitizer;
        private readonly FontHelper _fontHelper;
        /// <summary>
        /// Keys compare case-insensitively, and lookups also lowercase the locale first.
        /// </summary>
        private readonly Dictionary<string, string[]> _fontStack = new Dictionary<string, string[]>(StringComparer.InvariantCultureIgnoreCase);

        public PdfComposer(FontHelper fontHelper)
        {
            // Only these tags survive sanitizing.
            var tags = new[] { "a", "b", "br", "div", "font", "i", "span", "strong", "p", "u" };
            _htmlSanitizer = new HtmlSanitizer(tags);
            _fontHelper = fontHelper;

            // Each locale maps to the given family names, each followed by its localized names for
            // the locales in _locales where one exists. Alias keys share the same array.
            _fontStack["zh-sg"] = _fontStack["zh-cn"] = GetInternationalAndLocalizedFontNames(new[] { "SimSun", "SimHei", "FangSong" });
            _fontStack["zh-hk"] = _fontStack["zh-mo"] = _fontStack["zh-tw"] = GetInternationalAndLocalizedFontNames(new[] { "PMingLiu", "MingLiU", "Microsoft JhengHei", "Microsoft JhengHei UI" });
            _fontStack["ja-jp"] = _fontStack["ja"] = GetInternationalAndLocalizedFontNames(new[] { "Meiryo", "Meiryo UI", "Yu Gothic", "Yu Gothic UI", "MS UI Gothic" });
            _fontStack["ko-kr"] = _fontStack["ko"] = GetInternationalAndLocalizedFontNames(new[] { "Malgun Gothic", "BatangChe" });
            _fontStack["ka-ge"] = _fontStack["ka"] = _fontStack["hy-am"] = _fontStack["hy"] = GetInternationalAndLocalizedFontNames(new[] { "Sylfaen" });
            _fontStack["th-th"] = _fontStack["th"] = GetInternationalAndLocalizedFontNames(new[] { "Tahoma", "Leelawadee UI", "MS Sans Serif" });
        }

        /// <summary>
        /// The lookbehind and lookahead make the match only the value of a double-quoted href
        /// inside an a tag, so a replacement changes the URL and nothing else.
        /// </summary>
        private static readonly Regex HrefRegex = new Regex("(?<=<a\\s+(?:[^>]*?\\s+)?href=\")(?<href>[^\"]*)(?=\")", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex HrefAlignmentRegex = new Regex("text-align:\\s*inherit", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// FontSizeValueRegex takes the first number in a declaration. FontSizeUnitRegex takes the
        /// letters directly before a semicolon, for example "px;".
        /// </summary>
        private static readonly Regex FontSizeValueRegex = new Regex("\\d+\\.?\\d*", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex FontSizeUnitRegex = new Regex("([A-Z]|[a-z])+;", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        /// <summary>
        /// Matches a whole declaration such as "font-size: 12.5px;".
        /// </summary>
        private const string FontSizeCssPropertyRegex = "font-size:\\s*\\d*\\.*\\d*([A-Z]|[a-z])*;{1}";
        private const string UHtmlTagRegex = "<u>";
        private const string BHtmlTagRegex = "<b>";
        private readonly string[] _locales = new []{ "zh-CN", "zh-TW", "ja-JP", "ko-KR" };
        private static readonly IdnMapping IdnHrefMapping = new IdnMapping();

        /// <summary>
        /// Truncates toward zero instead of rounding. For example, 13.4567 with 2 places becomes
        /// 1345.67, then 1345, then "13.45". The invariant N format adds comma group separators, so
        /// 1234.5 gives "1,234.50".
        /// </summary>
        private string DecimalPlaceNoRounding(double d, int decimalPlaces = 2)
        {
            d *= Math.Pow(10, decimalPlaces);
            d = Math.Truncate(d);
            d /= Math.Pow(10, decimalPlaces);

            return string.Format(CultureInfo.InvariantCulture, "{0:N" + Math.Abs(decimalPlaces) + "}", d);
        }

        public CompositionMeta Compose(Stream outputStream, Template template, ContentTree contentTree, OutputSettings settings)
        {
            PdfDocumentNode pdfDocumentNode = contentTree.Root as PdfDocumentNode;
            if (pdfDocumentNode == null)
            {
                throw new Exception("Empty root or not of expected type");
            }

            Document pdfDocument = new Document();
            // The viewport is the area inside the margins; node positions and sizes are fractions
            // of it.
            float slideWidth = pdfDocumentNode.PdfSettings.Width * MillimeterToPointCoeff;
            float pageHeight = pdfDocumentNode.PdfSettings.Height * MillimeterToPointCoeff;
            var marginTop = pdfDocumentNode.PdfSettings.MarginTop * MillimeterToPointCoeff;
            var marginBottom = pdfDocumentNode.PdfSettings.MarginBottom * MillimeterToPointCoeff;
            var marginLeft = pdfDocumentNode.PdfSettings.MarginLeft * MillimeterToPointCoeff;
            var marginRight = pdfDocumentNode.PdfSettings.MarginRight * MillimeterToPointCoeff;

            float viewportWidth = (float)(slideWidth - marginLeft - marginRight);
            float viewportHeight = (float)(pageHeight - marginTop - marginBottom);
            var memoryStreams = new List<MemoryStream>();

            try
            {
                foreach (SlideNode p in pdfDocumentNode.Children.OfType<SlideNode>())
                {
                Page pdfPage = pdfDocument.Pages.Add();
                new Rectangle((float)marginLeft, (float)marginBottom, (float)(slideWidth - marginRight), (float)(pageHeight - marginTop));
                pdfPage.SetPageSize(slideWidth, pageHeight);
                pdfPage.PageInfo.Margin = new MarginInfo(marginLeft, marginBottom, marginRight, marginTop);

                // Children are drawn in ascending ZIndex, so later ones paint over earlier ones;
                // OrderBy is stable, so equal values keep their child order. Children that do not
                // implement IHasZIndex are not drawn.
                foreach (var o in p.Children.OfType<IHasZIndex>().OrderBy(n => n.ZIndex))
                {
                    new TypeSwitch()
                        .Case<FloatingImageContentNode>(imageNode =>
                        {
                            // An image with no bytes draws nothing.
                            if (imageNode.RawBytes.Length == 0)
                            {
                                return;
                            }

                            // For example, a 500 pt viewport with Width 0.5 and Left 0.1 gives a
                            // 250 pt wide image that starts 50 pt inside the left margin.
                            float widthInPoints = viewportWidth * imageNode.Width;
                            float leftInPoints = viewportWidth * imageNode.Left;
                            float heightInPoints = viewportHeight * imageNode.Height;
                            float topInPoints = viewportHeight * imageNode.Top;

                            var ms = new MemoryStream();
                            // A static image is re-encoded as PNG and skipped if it cannot be
                            // decoded; any other image's bytes are copied as they are.
                            if (imageNode.IsStaticImage)
                            {
                                if (!DrawOnDefault(imageNode.RawBytes, ref ms))
                                {
                                    return;
                                }
                            }
                            else
                            {
                                ms.Write(imageNode.RawBytes, 0, imageNode.RawBytes.Length);
                            }
                            // The stream is rewound so Aspose reads the image from its start.
                            ms.Seek(0, SeekOrigin.Begin);
                            // PDF coordinates start at the bottom-left, while node tops are
                            // measured from the top. The lower y is pageHeight minus (marginTop +
                            // top + height), and the upper y is pageHeight minus (marginTop +
                            // top).
                            var rect = new Rectangle((float)(marginLeft + leftInPoints),
                                (float)(pageHeight - (marginTop + topInPoints + heightInPoints)),
                                (float)(marginLeft + leftInPoints + widthInPoints),
                                (float)(pageHeight - (marginTop + topInPoints)));
                            pdfPage.Resources.Images.Add(ms);
                            pdfPage.Contents.Add(new Aspose.Pdf.Operators.GSave());
                            // The matrix [w 0 0 h x y] maps the image's unit square onto rect.
                            // GSave and GRestore limit the transform to this image.
                            Aspose.Pdf.Matrix matrix = new Aspose.Pdf.Matrix(new[] { rect.Width, 0, 0, rect.Height, rect.LLX, rect.LLY });
                            pdfPage.Contents.Add(new Aspose.Pdf.Operators.ConcatenateMatrix(matrix));
                            // Aspose.Pdf collections are 1-based, so Count indexes the image that
                            // was just added.
                            Aspose.Pdf.XImage ximage = pdfPage.Resources.Images[pdfPage.Resources.Images.Count];
                            pdfPage.Contents.Add(new Aspose.Pdf.Operators.Do(ximage.Name));
                            pdfPage.Contents.Add(new Aspose.Pdf.Operators.GRestore());
                        })
                        .Case<TextNode>(textNode =>
                        {
                            float widthInPoints = viewportWidth * textNode.Width;
                            float leftInPoints = viewportWidth * textNode.Left;
                            float heightInPoints = viewportHeight * textNode.Height;
                            float topInPoints = viewportHeight * textNode.Top;
                            // Null text is treated as empty HTML.
                            var html = textNode.Text ?? "";
                            html = HrefAlignmentRegex.Replace(html, "text-align: left");
                            // Converts the host of each well-formed link to its ASCII (Punycode)
                            // form. A URL that is malformed or fails to convert is kept unchanged.
                            html = HrefRegex.Replace(html, m =>
                            {
                                if (!Uri.IsWellFormedUriString(m.Value, UriKind.RelativeOrAbsolute))
                                {
                                    return m.Value;
                                }

                                try
                                {
                                    var uri = new UriBuilder(m.Value);
                                    uri.Host = IdnHrefMapping.GetAscii(uri.Uri.DnsSafeHost);
                                    return uri.Uri.AbsoluteUri;
                                }
                                catch(Exception)
                                {
                                    return m.Value;
                                }
                            });
                            // Scales each font-size by FontScale and truncates the result to 2
                            // decimals. For example, "font-size: 12px;" with FontScale 1.5 becomes
                            // "font-size: 18.00px;". The unit match includes the semicolon, which
                            // is how the semicolon is kept.
                            html = Regex.Replace(html, FontSizeCssPropertyRegex, match =>
                            {
                                var fontSize = match.Value;
                                var fontsizeValueMatch = FontSizeValueRegex.Match(fontSize);
                                if (!fontsizeValueMatch.Success)
                                {
                                    return fontSize;
                                }
                                var fontsizeValue = double.Parse(fontsizeValueMatch.Value, CultureInfo.InvariantCulture);
                                var newfontsizeValue = DecimalPlaceNoRounding(fontsizeValue * textNode.FontScale, 2);
                                var fontsizeUnit = FontSizeUnitRegex.Match(fontSize).Value;
                                return "font-size: " + newfontsizeValue + fontsizeUnit;
                            });
                            // These replacements match only the exact lowercase opening tags
                            // without attributes. The added style makes underlined and bold runs
                            // keep the surrounding font size.
                            html = Regex.Replace(html, UHtmlTagRegex, match =>
                            {
                                return @"<u style=""font-size:inherit;"">";
                            });

                            html = Regex.Replace(html, BHtmlTagRegex, match =>
                            {
                                return @"<b style=""font-size:inherit;"">";
                            });
                            // Sanitizing runs last, so it sees the markup after every rewrite.
                            html = _htmlSanitizer.Sanitize(html);
                            var htmlFragment = new HtmlFragment(html);

                            // When the locale's font stack resolves to a font Aspose can find,
                            // that font becomes the fragment's base font; otherwise Aspose's
                            // default is used.
                            if (TryResolveAsposeFontNameForLocale(textNode.LanguageCode, out var asposeFontName))
                            {
                                var font = FontRepository.FindFont(asposeFontName);
                                if (font != null)
                                {
                                    htmlFragment.TextState = new TextState
                                    {
                                        Font = font
                                    };
                                }
                            }

                            // The box size is truncated to whole points; its position keeps its
                            // fraction.
                            Aspose.Pdf.FloatingBox floatingBox = new Aspose.Pdf.FloatingBox((float)(int)widthInPoints, (float)(int)heightInPoints);
                            floatingBox.Paragraphs.Add(htmlFragment);
                            floatingBox.Top = topInPoints;
                            floatingBox.Left = leftInPoints;
                            pdfPage.Paragraphs.Add(floatingBox);
                        })
                        .Default(node => { })
                        .Switch(o);
                }
                }
                // Saving sits inside the try, so the finally block runs whether the save succeeds
                // or throws.
                pdfDocument.Save(outputStream, SaveFormat.Pdf);
            }
            finally
            {
                memoryStreams.ForEach(ms =>
                {
                    ms.Close();
                });
            }
            return new CompositionMeta { FileExtension = "pdf", MediaType = "application/pdf" };
        }

        /// <summary>
        /// A null array throws, and null or empty names are skipped. For example, ["Sylfaen"] gives
        /// "Sylfaen" followed by each localized name found for the locales in _locales.
        /// </summary>
        private string [] GetInternationalAndLocalizedFontNames(string[] fontNames)
        {
            if (fontNames == null)
            {
                throw new ArgumentNullException(nameof(fontNames));
            }

            var localizedStack = new List<string>();
            foreach (var fontName in fontNames.Where(fn => !string.IsNullOrEmpty(fn)))
            {
                localizedStack.Add(fontName);
                foreach (var locale in _locales)
                {
                    if (TryGetLocalizedFontName(fontName, locale, out string localizedName))
                    {
                        localizedStack.Add(localizedName);
                    }
                }
            }
            return localizedStack.ToArray();
        }

        /// <summary>
        /// Where WPF is absent (under Mono there is no PresentationCore) no font has localized names.
        /// </summary>
        private static bool TryGetLocalizedFontName(string fontName, string locale, out string localizedName)
        {
            try
            {
                return TryGetWpfLocalizedFontName(fontName, locale, out localizedName);
            }
            catch (FileNotFoundException)
            {
                localizedName = null;
                return false;
            }
        }

        /// <summary>
        /// This is a separate method so that a missing PresentationCore assembly fails while this
        /// method is being compiled. The caller then sees it as a FileNotFoundException and catches
        /// it.
        /// </summary>
        private static bool TryGetWpfLocalizedFontName(string fontName, string locale, out string localizedName)
        {
            var fontFamily = new System.Windows.Media.FontFamily(fontName);
            return fontFamily.FamilyNames.TryGetValue(XmlLanguage.GetLanguage(locale), out localizedName);
        }

        /// <summary>
        /// Walks the locale's font stack in order and stops at the first font that .NET finds and
        /// Aspose can name, trying Regular, then Bold, then Italic. It returns false for a null,
        /// empty or unknown locale; for example, "ja-JP" is looked up as "ja-jp".
        /// </summary>
        public bool TryResolveAsposeFontNameForLocale(string locale, out string asposeFontName)
        {
            asposeFontName = null;
            var success = false;
            string[] fontNames;
            if (string.IsNullOrEmpty(locale) || !_fontStack.TryGetValue(locale.ToLowerInvariant(), out fontNames))
            {
                return false;
            }

            for (var i = 0; !success && i < fontNames.Length; ++i)
            {
                if (!_fontHelper.IsFontFoundByDotNet(fontNames[i], System.Drawing.FontStyle.Regular) || !_fontHelper.TryGetAsposeFontName(fontNames[i], FontStyle.Regular, out asposeFontName))
                {
                    if (!_fontHelper.IsFontFoundByDotNet(fontNames[i], System.Drawing.FontStyle.Bold) || !_fontHelper.TryGetAsposeFontName(fontNames[i], FontStyle.Bold, out asposeFontName))
                    {
                        success = _fontHelper.IsFontFoundByDotNet(fontNames[i], System.Drawing.FontStyle.Italic) && _fontHelper.TryGetAsposeFontName(fontNames[i], FontStyle.Italic, out asposeFontName);
                    }
                    else
                    {
                        success = true;
                    }
                }
                else
                {
                    success = true;
                }
            }
            return success;
        }

        /// <summary>
        /// Scales the image to w by h points at the image's own DPI; for example, 144 pt at 96 dpi
        /// gives 192 px. It writes the result as PNG and returns false when GDI+ cannot decode the
        /// bytes.
        /// </summary>
        private bool TryResizeWithDotNet(byte[] rawBytes, float w, float h, float t, float l, ref MemoryStream memoryStream)
        {
            using (var ms = new MemoryStream(rawBytes))
            {
                Image image;
                try
                {
                    image = Image.FromStream(ms);
                }
                catch (ArgumentException)
                {
                    return false;
                }
                var destWidth = Convert.ToInt32((w / 72F) * image.HorizontalResolution);
                var destHeight = Convert.ToInt32((h / 72F) * image.VerticalResolution);

                Bitmap bitmap = new Bitmap(destWidth, destHeight);
                bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

                Graphics graphics = Graphics.FromImage(bitmap);
                graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                graphics.DrawImage(image, 0, 0, destWidth, destHeight);
                bitmap.Save(memoryStream, ImageFormat.Png);
                return true;
            }
        }

        /// <summary>
        /// Redraws the decoded image onto a bitmap of the same size and resolution and writes it as
        /// PNG into the caller's stream. It returns false only when decoding throws
        /// ArgumentException; other exceptions propagate.
        /// </summary>
        private bool DrawOnDefault(byte[] rawBytes, ref MemoryStream memoryStream)
        {
            Image image;
            // The source stream stays open until drawing finishes, since GDI+ may still read
            // from the stream that backs the image.
            using (var ms = new MemoryStream(rawBytes))
            {
                try
                {
                    image = Image.FromStream(ms);
                }
                catch (ArgumentException)
                {
                    return false;
                }
            using (image)
            {
                using (var bitmap = new Bitmap(image.Width, image.Height))
                {
                    bitmap.SetResolution(image.HorizontalResolution, image.VerticalResolution);

                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.DrawImage(image, 0, 0, image.Width, image.Height);
                    }

                    bitmap.Save(memoryStream, ImageFormat.Png);
                    return true;
                }
            }
            }
        }
    }
}
