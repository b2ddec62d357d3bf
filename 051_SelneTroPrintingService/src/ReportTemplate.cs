using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Garvovex.Printing;
using Garvovex.Printing.Filters;
using Garvovex.Printing.Producer;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Core.Trees.Content;
using Garvovex.Printing.Sense.Core.Trees.Content.Pdf;
using Garvovex.Printing.Sense.Core.Trees.Content.Powerpoint;
using Garvovex.Printing.Sense.Trees;
using Garvovex.Printing.Trees;
using Garvovex.Printing.Trees.Template;
using Newtonsoft.Json;

namespace SelneTroPrintingService
{
    /// <summary>
    /// A report template file (JSON): the document kind ("pdf", "pptx", "png" or "jpeg") and its size, the pages of
    /// nodes (a static image by URL, an online chart by app and object id, or a text), the proxy (engine) address
    /// online nodes use, the field filter of the report and how long a content request may take.
    /// Sizes of pdf pages are in mm, of slides in points and of images in pixels; node positions are fractions of the page.
    /// </summary>
    public class ReportTemplate
    {
        public string Document { get; set; } = "pdf";
        public float Width { get; set; }
        public float Height { get; set; }
        public float Margin { get; set; }
        public int Dpi { get; set; } = 96;
        public string Proxy { get; set; } = "http://127.0.0.1:4848";
        public int TimeoutSeconds { get; set; } = 120;
        public Dictionary<string, string[]> Filter { get; set; } = new Dictionary<string, string[]>();
        public List<List<Node>> Pages { get; set; } = new List<List<Node>>();

        public class Node
        {
            public string Image { get; set; }
            public string Chart { get; set; }
            public string App { get; set; }
            public string Type { get; set; }
            public string Text { get; set; }
            public float Left { get; set; }
            public float Top { get; set; }
            public float Width { get; set; } = 1;
            public float Height { get; set; } = 1;
            public int PixelWidth { get; set; } = 800;
            public int PixelHeight { get; set; } = 600;
        }

        public static ReportTemplate Load(string path) => JsonConvert.DeserializeObject<ReportTemplate>(File.ReadAllText(path));

        public ReportRequest CreateReportRequest()
        {
            var report = new ReportRequest(new Template(new TemplateTree(CreateRoot())), new OutputSettings { Width = (int)Width, Height = (int)Height, DPI = Dpi },
                Guid.NewGuid(), ContentNodeEmptyStrategy.AddStaticContent, string.Empty)
            {
                DocumentReloadTimestamps = new Dictionary<Guid, DateTime?>(),
                MaxRequestDuration = TimeSpan.FromSeconds(TimeoutSeconds),
                Filter = new FilterSequence().AddFilters(new Filter(Filter.Select(f => new FilterField(f.Key, Guid.Empty, true, f.Value.Select(v => new FilterFieldValue(v, FilterFieldValueType.String)))))),
            };
            report.Params["proxyUrl"] = Proxy;
            report.Params["isDesktopMode"] = bool.TrueString;
            return report;
        }

        private TemplateNode CreateRoot()
        {
            var zIndex = 0;
            Func<List<Node>, TemplateNode[]> nodes = page => page.Select(n => CreateNode(n, zIndex++)).ToArray();
            switch (Document.ToLowerInvariant())
            {
                case "pdf":
                    return new ContentTemplateNode<PdfDocumentNode>(new PdfDocumentNode { PdfSettings = new PdfSettings { Width = Width, Height = Height, Dpi = Dpi, MarginLeft = Margin, MarginRight = Margin, MarginTop = Margin, MarginBottom = Margin } },
                        Pages.Select(p => new ContentTemplateNode<SlideNode>(new SlideNode(), nodes(p))));
                case "pptx":
                    return new ContentTemplateNode<PowerpointDocumentNode>(new PowerpointDocumentNode { PowerpointSettings = new PowerpointSettings { WidthInPoints = Width, HeightInPoints = Height } },
                        Pages.Select(p => new ContentTemplateNode<SlideNode>(new SlideNode(), nodes(p))));
                default:
                    var image = new ImageSettings { Width = (int)Width, Height = (int)Height, DPI = Dpi, Type = (ImageType)Enum.Parse(typeof(ImageType), Document, true) };
                    return new ContentTemplateNode<ImageDocumentNode>(new ImageDocumentNode { ImageSettings = image },
                        Pages.First().Take(1).Select(n => CreateNode(n, 0, image)));
            }
        }

        /// <summary>
        /// The node of an image document is given the document's settings: its image type, and its size as the output.
        /// </summary>
        private TemplateNode CreateNode(Node node, int zIndex, ImageSettings output = null)
        {
            var settings = new ImageSettings { Width = node.PixelWidth, Height = node.PixelHeight, DPI = Dpi, Zoom = 1, Type = output?.Type ?? ImageType.Png };
            if (node.Image != null)
                return new StaticImageTemplateNode { Url = node.Image, Left = node.Left, Top = node.Top, Width = node.Width, Height = node.Height, ZIndex = zIndex, OutputImageSettings = output ?? settings, GarvovexVizualizationType = GarvovexVizualizationType.Image };
            if (node.Chart != null)
                return new OnlineChartAsImageTemplateNode { AppId = node.App, Id = node.Chart, Type = node.Type, Left = node.Left, Top = node.Top, Width = node.Width, Height = node.Height, ZIndex = zIndex, CaptureImageSettings = settings, OutputImageSettings = output };
            return new ContentTemplateNode<TextNode>(new TextNode { Text = node.Text, Left = node.Left, Top = node.Top, Width = node.Width, Height = node.Height, ZIndex = zIndex, FontScale = 1 }, Enumerable.Empty<TemplateNode>());
        }
    }
}
