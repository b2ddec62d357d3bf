/*
 * Builds a PPTX with Aspose.Slides from a content tree whose root is a PowerPoint document node.
 * The presentation is sized from the settings in points and cleared of its starting slides. Each
 * slide node then becomes one slide with the TitleOnly layout, and the slide's children are drawn
 * in ascending z-index order. Images become picture frames. Text nodes become rectangles with no
 * fill and no outline, whose text frame is filled from sanitized HTML. Positions and sizes are
 * fractions of the whole slide, with no margins.
 */
using Garvovex.Printing.Sense.Core.Trees;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Util;
using Garvovex.Printing.Sense.Core.Util;
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Garvovex.Printing.Sense.Core.Producer
{
    public class PptComposer : IComposer
    {
        /// <summary>
        /// Checked once in the constructor; when the font is installed, it becomes the default
        /// Latin and East Asian font of every text frame.
        /// </summary>
        private const string DefaultFont = "Arial Unicode MS";

        private static readonly Regex HrefAlignmentRegex = new Regex("text-align:\\s*inherit", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private readonly bool _isDefaultFontInstalled;

        /// <summary>
        /// Uses the sanitizer's default settings rather than a tag list.
        /// </summary>
        private Ganss.XSS.HtmlSanitizer _htmlSanitizer;

        public PptComposer(FontHelper fontHelper)
        {
            _htmlSanitizer = new Ganss.XSS.HtmlSanitizer();
            _isDefaultFontInstalled = fontHelper.IsFontInstalled(DefaultFont);
        }

        public CompositionMeta Compose(Stream outputStream, Template template, ContentTree contentTree, OutputSettings settings)
        {
            var pptDocumentNode = contentTree.Root as PowerpointDocumentNode;
            if (pptDocumentNode == null)
            {
                throw new Exception("Empty root or not of expected type");
            }
            var pres = new Aspose.Slides.Presentation();
            float slideWidth = pptDocumentNode.PowerpointSettings.WidthInPoints;
            float slideHeight = pptDocumentNode.PowerpointSettings.HeightInPoints;

            // DoNotScale changes the slide size without rescaling existing content.
            pres.SlideSize.SetSize(slideWidth, slideHeight, Aspose.Slides.SlideSizeScaleType.DoNotScale);
            // Removes every slide the new presentation starts with, so the output has one slide
            // for each slide node.
            while (pres.Slides.Count > 0)
            {
                pres.Slides.RemoveAt(0);
            }
            foreach (SlideNode p in pptDocumentNode.Children.OfType<SlideNode>())
            {
                Aspose.Slides.ISlide pptSlide = pres.Slides.AddEmptySlide(pres.LayoutSlides.GetByType(Aspose.Slides.SlideLayoutType.TitleOnly));
                foreach (var o in p.Children.OfType<IHasZIndex>().OrderBy(n => n.ZIndex))
                {
                    new TypeSwitch()
                        .Case<FloatingImageContentNode>(imageNode =>
                        {
                            // Null bytes are skipped, and so are bytes Aspose cannot load as an
                            // image.
                            if (imageNode.RawBytes == null)
                            {
                                return;
                            }
                            // For example, a 720 pt wide slide with Left 0.25 places the image 180
                            // pt from the left edge.
                            var widthInPoints = slideWidth * imageNode.Width;
                            var leftInPoints = slideWidth * imageNode.Left;
                            var heightInPoints = slideHeight * imageNode.Height;
                            var topInPoints = slideHeight * imageNode.Top;

                            Aspose.Slides.IPPImage imageToDraw;
                            try
                            {
                                imageToDraw = pres.Images.AddImage(imageNode.RawBytes);
                            }
                            catch (Exception)
                            {
                                return;
                            }

                            // Slides measures from the top-left, so the top and left offsets are
                            // used directly without flipping.
                            pptSlide.Shapes.AddPictureFrame(Aspose.Slides.ShapeType.Rectangle,
                                                                                               (float)leftInPoints,
                                                                                               (float)topInPoints,
                                                                                               (float)(widthInPoints),
                                                                                               (float)(heightInPoints),
                                                                                               imageToDraw);
                            return;
                        })
                        .Case<TextNode>(textNode =>
                        {
                            float widthInPoints = slideWidth * textNode.Width;
                            float leftInPoints = slideWidth * textNode.Left;
                            float heightInPoints = slideHeight * textNode.Height;
                            float topInPoints = slideHeight * textNode.Top;

                            Aspose.Slides.IAutoShape textElement = pptSlide.Shapes.AddAutoShape(Aspose.Slides.ShapeType.Rectangle, leftInPoints, topInPoints,
                                                                                                widthInPoints, heightInPoints);
                            // No fill and no outline, so only the text is visible.
                            textElement.FillFormat.FillType = Aspose.Slides.FillType.NoFill;
                            // The frame is created empty and its paragraphs are cleared, so the
                            // HTML becomes the only content.
                            textElement.AddTextFrame("");
                            textElement.LineFormat.FillFormat.FillType = Aspose.Slides.FillType.NoFill;


                            Aspose.Slides.ITextFrame textFrame = textElement.TextFrame;
                            textFrame.Paragraphs.Clear();
                            if (_isDefaultFontInstalled)
                            {
                                textFrame.TextFrameFormat.TextStyle.DefaultParagraphFormat.DefaultPortionFormat.LatinFont = new Aspose.Slides.FontData(DefaultFont);
                                textFrame.TextFrameFormat.TextStyle.DefaultParagraphFormat.DefaultPortionFormat.EastAsianFont = new Aspose.Slides.FontData(DefaultFont);
                            }
                            // Autofit is off and text is anchored to the top, so text keeps its
                            // size instead of being shrunk to fit, and it starts at the top of the
                            // box.
                            textFrame.TextFrameFormat.AutofitType = Aspose.Slides.TextAutofitType.None;
                            textFrame.TextFrameFormat.AnchoringType = Aspose.Slides.TextAnchorType.Top;

                            string html = textNode.Text ?? "";

                            // Only the alignment rewrite is applied here: no font-size scaling and
                            // no link conversion.
                            html = HrefAlignmentRegex.Replace(html, "text-align: left");

                            html = _htmlSanitizer.Sanitize(html);

                            // The paragraphs parsed from the sanitized HTML are appended to the
                            // cleared frame.
                            textFrame.Paragraphs.AddFromHtml(html);
                            return;
                        })
                        .Default(node => { })
                        .Switch(o);
                }
            }
            // The metadata returned next matches this PPTX format.
            pres.Save(outputStream, Aspose.Slides.Export.SaveFormat.Pptx);
            return new CompositionMeta { FileExtension = "pptx", MediaType = "application/vnd.openxmlformats-officedocument.presentationml.presentation" };
        }
    }
}
