// Stand-in for Aspose.Pdf (not served): a page model of the members 007's PdfComposer calls, written out with PDFsharp.
// Images are placed by the content operators (save state, matrix, draw, restore state); floating boxes hold an HTML
// fragment whose text, without its markup, is laid out in the box.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using PdfSharp.Drawing;
using PdfSharp.Drawing.Layout;
using PdfSharp.Fonts;

namespace Aspose.Pdf
{
    public enum SaveFormat { Pdf }

    public class Font
    {
        internal Font(string fontName) { FontName = fontName; }
        public string FontName { get; }
    }

    public class Rectangle
    {
        public Rectangle(double llx, double lly, double urx, double ury)
        {
            LLX = llx; LLY = lly; URX = urx; URY = ury;
        }
        public double LLX { get; }
        public double LLY { get; }
        public double URX { get; }
        public double URY { get; }
        public double Width => URX - LLX;
        public double Height => URY - LLY;
    }

    public class Matrix
    {
        public Matrix(double[] values) { Values = values; }
        public double[] Values { get; }
    }

    public class MarginInfo
    {
        public MarginInfo(double left, double bottom, double right, double top)
        {
            Left = left; Bottom = bottom; Right = right; Top = top;
        }
        public double Left { get; }
        public double Bottom { get; }
        public double Right { get; }
        public double Top { get; }
    }

    public class PageInfo
    {
        public MarginInfo Margin { get; set; } = new MarginInfo(0, 0, 0, 0);
    }

    public class XImage
    {
        internal XImage(string name, byte[] data) { Name = name; Data = data; }
        public string Name { get; }
        internal byte[] Data { get; }
    }

    public class XImageCollection
    {
        private readonly List<XImage> _images = new List<XImage>();

        public void Add(Stream stream)
        {
            var data = new MemoryStream();
            stream.CopyTo(data);
            _images.Add(new XImage("Im" + (_images.Count + 1), data.ToArray()));
        }

        public int Count => _images.Count;

        /// <summary>One-based, as the PDF resources are.</summary>
        public XImage this[int index] => _images[index - 1];

        internal XImage Find(string name) => _images.First(i => i.Name == name);
    }

    public class Resources
    {
        public XImageCollection Images { get; } = new XImageCollection();
    }

    public abstract class Operator { }

    public class OperatorCollection : List<Operator> { }

    public abstract class BaseParagraph { }

    public class Paragraphs : List<BaseParagraph> { }

    public class HtmlFragment : BaseParagraph
    {
        public HtmlFragment(string html) { Html = html; }
        public string Html { get; }
        public Text.TextState TextState { get; set; }
    }

    public class FloatingBox : BaseParagraph
    {
        public FloatingBox(float width, float height) { Width = width; Height = height; }
        public float Width { get; }
        public float Height { get; }
        public double Top { get; set; }
        public double Left { get; set; }
        public Paragraphs Paragraphs { get; } = new Paragraphs();
    }

    public class Page
    {
        public double Width { get; private set; } = 595;
        public double Height { get; private set; } = 842;
        public PageInfo PageInfo { get; } = new PageInfo();
        public Resources Resources { get; } = new Resources();
        public OperatorCollection Contents { get; } = new OperatorCollection();
        public Paragraphs Paragraphs { get; } = new Paragraphs();

        public void SetPageSize(double width, double height)
        {
            Width = width;
            Height = height;
        }
    }

    public class PageCollection : List<Page>
    {
        public new Page Add()
        {
            var page = new Page();
            base.Add(page);
            return page;
        }
    }

    public class Document
    {
        private static readonly Regex Tag = new Regex("<br\\s*/?>|</p>|</div>|<[^>]+>", RegexOptions.IgnoreCase);

        public PageCollection Pages { get; } = new PageCollection();

        public void Save(Stream stream, SaveFormat format)
        {
            var pdf = new PdfSharp.Pdf.PdfDocument();
            foreach (var page in Pages)
            {
                var pdfPage = pdf.AddPage();
                pdfPage.Width = XUnit.FromPoint(page.Width);
                pdfPage.Height = XUnit.FromPoint(page.Height);
                using (var gfx = XGraphics.FromPdfPage(pdfPage))
                {
                    DrawContents(gfx, page);
                    foreach (var box in page.Paragraphs.OfType<FloatingBox>())
                        DrawBox(gfx, page, box);
                }
            }
            pdf.Save(stream, false);
        }

        /// <summary>Runs the content operators: the matrix maps the unit square to the image's place, from the page's bottom.</summary>
        private static void DrawContents(XGraphics gfx, Page page)
        {
            double[] matrix = null;
            foreach (var op in page.Contents)
            {
                // Each matrix replaces the last, where a PDF cm operator multiplies it into the
                // current one; GSave keeps no state, and GRestore only clears it.
                if (op is Operators.ConcatenateMatrix cm)
                    matrix = cm.Matrix.Values;
                else if (op is Operators.Do doImage && matrix != null)
                {
                    using (var image = PdfSharp.Drawing.XImage.FromStream(new MemoryStream(page.Resources.Images.Find(doImage.Name).Data)))
                        gfx.DrawImage(image, matrix[4], page.Height - matrix[5] - matrix[3], matrix[0], matrix[3]);
                }
                else if (op is Operators.GRestore)
                    matrix = null;
            }
        }

        private static void DrawBox(XGraphics gfx, Page page, FloatingBox box)
        {
            var margin = page.PageInfo.Margin;
            var rect = new XRect(margin.Left + box.Left, margin.Top + box.Top, box.Width, box.Height);
            var formatter = new XTextFormatter(gfx);
            foreach (var fragment in box.Paragraphs.OfType<HtmlFragment>())
            {
                var text = WebUtility.HtmlDecode(Tag.Replace(fragment.Html, m => m.Value.StartsWith("<br", StringComparison.OrdinalIgnoreCase) || m.Value.StartsWith("</") ? "\n" : "")).Trim();
                if (text.Length == 0)
                    continue;
                Text.FontRepository.EnsureResolver();
                // Every fragment is drawn in 10 pt black with its markup stripped, where Aspose
                // renders the HTML's own styles.
                formatter.DrawString(text, new XFont(fragment.TextState?.Font?.FontName ?? Text.FontRepository.DefaultFamily, 10), XBrushes.Black, rect, XStringFormats.TopLeft);
            }
        }
    }
}

namespace Aspose.Pdf.Operators
{
    public class GSave : Operator { }

    public class GRestore : Operator { }

    public class ConcatenateMatrix : Operator
    {
        public ConcatenateMatrix(Matrix matrix) { Matrix = matrix; }
        public Matrix Matrix { get; }
    }

    public class Do : Operator
    {
        public Do(string name) { Name = name; }
        public string Name { get; }
    }
}

namespace Aspose.Pdf.Text
{
    [Flags]
    public enum FontStyles { Regular = 0, Bold = 1, Italic = 2 }

    public class TextState
    {
        public Font Font { get; set; }
    }

    public class FontNotFoundException : Exception
    {
        public FontNotFoundException(string message) : base(message) { }
    }

    /// <summary>Finds fonts among the TrueType files installed on this machine, and lends them to PDFsharp.</summary>
    public static class FontRepository
    {
        private static readonly string[] FontFolders = { "/usr/share/fonts", "/usr/local/share/fonts", Environment.GetFolderPath(Environment.SpecialFolder.Fonts) };
        private static readonly Lazy<Dictionary<string, string>> Files = new Lazy<Dictionary<string, string>>(() =>
            FontFolders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f))
                .SelectMany(f => Directory.GetFiles(f, "*.ttf", SearchOption.AllDirectories))
                .GroupBy(Path.GetFileNameWithoutExtension, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase));

        internal static string DefaultFamily => Files.Value.Keys.OrderBy(k => k.StartsWith("DejaVuSans") ? 0 : 1).ThenBy(k => k.Length).First();

        public static Font FindFont(string fontName) => FindFont(fontName, FontStyles.Regular, false);

        public static Font FindFont(string fontName, FontStyles style, bool ignoreCase)
        {
            var key = fontName.Replace(" ", "") + (style == FontStyles.Regular ? "" : "-" + style);
            if (!Files.Value.ContainsKey(key) && !Files.Value.ContainsKey(fontName.Replace(" ", "")))
                throw new FontNotFoundException($"Font {fontName} was not found");
            return new Font(Files.Value.ContainsKey(key) ? key : fontName.Replace(" ", ""));
        }

        internal static void EnsureResolver()
        {
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new Resolver();
        }

        private class Resolver : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) =>
                new FontResolverInfo(Files.Value.ContainsKey(familyName.Replace(" ", "")) ? familyName.Replace(" ", "") : DefaultFamily);

            public byte[] GetFont(string faceName) => File.ReadAllBytes(Files.Value[faceName]);
        }
    }
}
