// Stand-in for Aspose.Slides (not served): the presentation model that 007's PptComposer builds (slides of
// pictures and text boxes), written out as a PPTX package with DocumentFormat.OpenXml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text.RegularExpressions;
using DocumentFormat.OpenXml.Packaging;

namespace Aspose.Slides
{
    public enum SlideSizeScaleType { DoNotScale }
    public enum SlideLayoutType { TitleOnly }
    public enum ShapeType { Rectangle }
    public enum FillType { NotDefined, NoFill }
    public enum TextAutofitType { NotDefined, None }
    public enum TextAnchorType { NotDefined, Top }

    public class FontData
    {
        public FontData(string fontName) { FontName = fontName; }
        public string FontName { get; }
    }

    public class SlideSize
    {
        public float Width { get; private set; } = 720;
        public float Height { get; private set; } = 540;

        public void SetSize(float width, float height, SlideSizeScaleType scaleType)
        {
            Width = width;
            Height = height;
        }
    }

    public interface IPPImage { }

    internal class PPImage : IPPImage
    {
        public byte[] Data;
        public ImagePartType PartType;
    }

    public class ImageCollection
    {
        /// <summary>Takes PNG, JPEG, GIF or BMP bytes; anything else is refused, as the composer expects.</summary>
        public IPPImage AddImage(byte[] buffer)
        {
            using (var image = System.Drawing.Image.FromStream(new MemoryStream(buffer)))
            {
                var format = image.RawFormat;
                var type = format.Equals(System.Drawing.Imaging.ImageFormat.Jpeg) ? ImagePartType.Jpeg
                    : format.Equals(System.Drawing.Imaging.ImageFormat.Gif) ? ImagePartType.Gif
                    : format.Equals(System.Drawing.Imaging.ImageFormat.Bmp) ? ImagePartType.Bmp : ImagePartType.Png;
                return new PPImage { Data = buffer, PartType = type };
            }
        }
    }

    public interface ILayoutSlide { }

    public class LayoutSlideCollection
    {
        private class LayoutSlide : ILayoutSlide { }

        public ILayoutSlide GetByType(SlideLayoutType type) => new LayoutSlide();
    }

    public interface ISlide
    {
        IShapeCollection Shapes { get; }
    }

    public class SlideCollection
    {
        internal readonly List<Slide> Items = new List<Slide> { new Slide() };

        public int Count => Items.Count;

        public void RemoveAt(int index) => Items.RemoveAt(index);

        public ISlide AddEmptySlide(ILayoutSlide layout)
        {
            var slide = new Slide();
            Items.Add(slide);
            return slide;
        }
    }

    internal class Slide : ISlide, IShapeCollection
    {
        public readonly List<Shape> Items = new List<Shape>();

        public IShapeCollection Shapes => this;

        public void AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image) =>
            Items.Add(new Shape { X = x, Y = y, Width = width, Height = height, Image = (PPImage)image });

        public IAutoShape AddAutoShape(ShapeType shapeType, float x, float y, float width, float height)
        {
            var shape = new Shape { X = x, Y = y, Width = width, Height = height };
            Items.Add(shape);
            return shape;
        }
    }

    public interface IShapeCollection
    {
        void AddPictureFrame(ShapeType shapeType, float x, float y, float width, float height, IPPImage image);
        IAutoShape AddAutoShape(ShapeType shapeType, float x, float y, float width, float height);
    }

    public class FillFormat
    {
        public FillType FillType { get; set; }
    }

    public class LineFormat
    {
        public FillFormat FillFormat { get; } = new FillFormat();
    }

    public interface IAutoShape
    {
        FillFormat FillFormat { get; }
        LineFormat LineFormat { get; }
        ITextFrame TextFrame { get; }
        ITextFrame AddTextFrame(string text);
    }

    internal class Shape : IAutoShape, ITextFrame
    {
        public float X, Y, Width, Height;
        public PPImage Image;
        public bool HasText;

        public FillFormat FillFormat { get; } = new FillFormat();
        public LineFormat LineFormat { get; } = new LineFormat();
        public ITextFrame TextFrame => HasText ? this : null;
        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();
        public TextFrameFormat TextFrameFormat { get; } = new TextFrameFormat();

        public ITextFrame AddTextFrame(string text)
        {
            HasText = true;
            Paragraphs.Items.Add(text);
            return this;
        }
    }

    public interface ITextFrame
    {
        ParagraphCollection Paragraphs { get; }
        TextFrameFormat TextFrameFormat { get; }
    }

    public class ParagraphCollection
    {
        private static readonly Regex Block = new Regex("<br\\s*/?>|</p>|</div>", RegexOptions.IgnoreCase);
        private static readonly Regex Tag = new Regex("<[^>]+>");
        internal readonly List<string> Items = new List<string>();

        public void Clear() => Items.Clear();

        /// <summary>One paragraph per block or line break of the HTML, holding its text.</summary>
        public void AddFromHtml(string html) =>
            Items.AddRange(Block.Split(html).Select(p => WebUtility.HtmlDecode(Tag.Replace(p, "")).Trim()).Where(p => p.Length > 0));
    }

    public class PortionFormat
    {
        public FontData LatinFont { get; set; }
        public FontData EastAsianFont { get; set; }
    }

    public class ParagraphFormat
    {
        public PortionFormat DefaultPortionFormat { get; } = new PortionFormat();
    }

    public class TextStyle
    {
        public ParagraphFormat DefaultParagraphFormat { get; } = new ParagraphFormat();
    }

    public class TextFrameFormat
    {
        public TextStyle TextStyle { get; } = new TextStyle();
        public TextAutofitType AutofitType { get; set; }
        public TextAnchorType AnchoringType { get; set; }
    }

    public class Presentation
    {
        private const string P = "xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:p=\"http://schemas.openxmlformats.org/presentationml/2006/main\"";
        private const string EmptyTree = "<p:cSld><p:spTree><p:nvGrpSpPr><p:cNvPr id=\"1\" name=\"\"/><p:cNvGrpSpPr/><p:nvPr/></p:nvGrpSpPr><p:grpSpPr/>{0}</p:spTree></p:cSld>";
        private const string ColorMap = "<p:clrMap bg1=\"lt1\" tx1=\"dk1\" bg2=\"lt2\" tx2=\"dk2\" accent1=\"accent1\" accent2=\"accent2\" accent3=\"accent3\" accent4=\"accent4\" accent5=\"accent5\" accent6=\"accent6\" hlink=\"hlink\" folHlink=\"folHlink\"/>";

        public SlideSize SlideSize { get; } = new SlideSize();
        public SlideCollection Slides { get; } = new SlideCollection();
        public LayoutSlideCollection LayoutSlides { get; } = new LayoutSlideCollection();
        public ImageCollection Images { get; } = new ImageCollection();

        public void Save(Stream stream, Export.SaveFormat format)
        {
            var buffer = new MemoryStream();
            using (var document = PresentationDocument.Create(buffer, DocumentFormat.OpenXml.PresentationDocumentType.Presentation))
            {
                var presentationPart = document.AddPresentationPart();
                var masterPart = presentationPart.AddNewPart<SlideMasterPart>("rId1");
                var layoutPart = masterPart.AddNewPart<SlideLayoutPart>("rId1");
                layoutPart.AddPart(masterPart, "rId1");
                var themePart = masterPart.AddNewPart<ThemePart>("rId2");
                presentationPart.AddPart(themePart, "rId2");
                Feed(themePart, Theme());
                Feed(masterPart, $"<p:sldMaster {P}>{string.Format(EmptyTree, "")}{ColorMap}<p:sldLayoutIdLst><p:sldLayoutId id=\"2147483649\" r:id=\"rId1\"/></p:sldLayoutIdLst></p:sldMaster>");
                Feed(layoutPart, $"<p:sldLayout {P} type=\"titleOnly\">{string.Format(EmptyTree, "")}<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sldLayout>");

                var slideIds = "";
                for (var i = 0; i < Slides.Items.Count; i++)
                {
                    var slidePart = presentationPart.AddNewPart<SlidePart>("rIdS" + (i + 1));
                    slidePart.AddPart(layoutPart, "rIdL");
                    Feed(slidePart, $"<p:sld {P}>{string.Format(EmptyTree, ShapesXml(slidePart, Slides.Items[i]))}<p:clrMapOvr><a:masterClrMapping/></p:clrMapOvr></p:sld>");
                    slideIds += $"<p:sldId id=\"{256 + i}\" r:id=\"rIdS{i + 1}\"/>";
                }
                Feed(presentationPart, $"<p:presentation {P}><p:sldMasterIdLst><p:sldMasterId id=\"2147483648\" r:id=\"rId1\"/></p:sldMasterIdLst>" +
                    (slideIds.Length > 0 ? $"<p:sldIdLst>{slideIds}</p:sldIdLst>" : "") +
                    $"<p:sldSz cx=\"{Emu(SlideSize.Width)}\" cy=\"{Emu(SlideSize.Height)}\"/><p:notesSz cx=\"6858000\" cy=\"9144000\"/></p:presentation>");
            }
            buffer.Position = 0;
            buffer.CopyTo(stream);
        }

        private static long Emu(float points) => (long)Math.Round(points * 12700);

        private static string Offset(Shape s) =>
            $"<a:xfrm><a:off x=\"{Emu(s.X)}\" y=\"{Emu(s.Y)}\"/><a:ext cx=\"{Emu(s.Width)}\" cy=\"{Emu(s.Height)}\"/></a:xfrm><a:prstGeom prst=\"rect\"><a:avLst/></a:prstGeom>";

        private static string ShapesXml(SlidePart slidePart, Slide slide)
        {
            var xml = "";
            var id = 2;
            foreach (var shape in slide.Items)
            {
                if (shape.Image != null)
                {
                    var imagePart = slidePart.AddImagePart(shape.Image.PartType);
                    imagePart.FeedData(new MemoryStream(shape.Image.Data));
                    xml += $"<p:pic><p:nvPicPr><p:cNvPr id=\"{id}\" name=\"Picture {id}\"/><p:cNvPicPr/><p:nvPr/></p:nvPicPr>" +
                           $"<p:blipFill><a:blip r:embed=\"{slidePart.GetIdOfPart(imagePart)}\"/><a:stretch><a:fillRect/></a:stretch></p:blipFill><p:spPr>{Offset(shape)}</p:spPr></p:pic>";
                }
                else
                {
                    var fonts = shape.TextFrameFormat.TextStyle.DefaultParagraphFormat.DefaultPortionFormat;
                    // Only the font names reach the XML; no other text formatting of the shape is
                    // written.
                    var runProperties = fonts.LatinFont == null ? "" : $"<a:rPr lang=\"en-US\"><a:latin typeface=\"{SecurityElement.Escape(fonts.LatinFont.FontName)}\"/><a:ea typeface=\"{SecurityElement.Escape(fonts.EastAsianFont?.FontName ?? fonts.LatinFont.FontName)}\"/></a:rPr>";
                    var paragraphs = shape.Paragraphs.Items.Count == 0 ? "<a:p/>" : string.Concat(shape.Paragraphs.Items.Select(p => $"<a:p><a:r>{runProperties}<a:t>{SecurityElement.Escape(p)}</a:t></a:r></a:p>"));
                    var fill = shape.FillFormat.FillType == FillType.NoFill ? "<a:noFill/>" : "";
                    var line = shape.LineFormat.FillFormat.FillType == FillType.NoFill ? "<a:ln><a:noFill/></a:ln>" : "";
                    var anchor = shape.TextFrameFormat.AnchoringType == TextAnchorType.Top ? " anchor=\"t\"" : "";
                    var autofit = shape.TextFrameFormat.AutofitType == TextAutofitType.None ? "<a:noAutofit/>" : "";
                    xml += $"<p:sp><p:nvSpPr><p:cNvPr id=\"{id}\" name=\"Text {id}\"/><p:cNvSpPr/><p:nvPr/></p:nvSpPr><p:spPr>{Offset(shape)}{fill}{line}</p:spPr>" +
                           $"<p:txBody><a:bodyPr wrap=\"square\"{anchor}>{autofit}</a:bodyPr><a:lstStyle/>{paragraphs}</p:txBody></p:sp>";
                }
                id++;
            }
            return xml;
        }

        private static void Feed(OpenXmlPart part, string xml)
        {
            using (var writer = new StreamWriter(part.GetStream(FileMode.Create)))
                writer.Write("<?xml version=\"1.0\" encoding=\"UTF-8\" standalone=\"yes\"?>" + xml);
        }

        private static string Theme()
        {
            var colors = new[] { ("dk1", "000000"), ("lt1", "FFFFFF"), ("dk2", "44546A"), ("lt2", "E7E6E6"), ("accent1", "4472C4"), ("accent2", "ED7D31"), ("accent3", "A5A5A5"), ("accent4", "FFC000"), ("accent5", "5B9BD5"), ("accent6", "70AD47"), ("hlink", "0563C1"), ("folHlink", "954F72") };
            var fill = "<a:solidFill><a:schemeClr val=\"phClr\"/></a:solidFill>";
            var line = $"<a:ln w=\"6350\">{fill}</a:ln>";
            return "<a:theme xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" name=\"Office\"><a:themeElements>" +
                   $"<a:clrScheme name=\"Office\">{string.Concat(colors.Select(c => $"<a:{c.Item1}><a:srgbClr val=\"{c.Item2}\"/></a:{c.Item1}>"))}</a:clrScheme>" +
                   "<a:fontScheme name=\"Office\"><a:majorFont><a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:majorFont><a:minorFont><a:latin typeface=\"Calibri\"/><a:ea typeface=\"\"/><a:cs typeface=\"\"/></a:minorFont></a:fontScheme>" +
                   $"<a:fmtScheme name=\"Office\"><a:fillStyleLst>{fill}{fill}{fill}</a:fillStyleLst><a:lnStyleLst>{line}{line}{line}</a:lnStyleLst>" +
                   $"<a:effectStyleLst><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle><a:effectStyle><a:effectLst/></a:effectStyle></a:effectStyleLst><a:bgFillStyleLst>{fill}{fill}{fill}</a:bgFillStyleLst></a:fmtScheme>" +
                   "</a:themeElements></a:theme>";
        }
    }
}

namespace Aspose.Slides.Export
{
    public enum SaveFormat { Pptx }
}
