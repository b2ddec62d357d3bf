/*
 * Produces reports from templates through Program.Run, or through a separate process, and inspects
 * the output: PDF page and image entries, PPTX slide and media parts, JPEG format and size, and
 * the error for an unsupported type. The constructor starts a loopback HTTP server that answers
 * every request with a blank 120x80 PNG, which the first template page references. The chart on
 * the second page is requested at 300x200 pixels. One fact also drives an in-process engine over a
 * socket and checks the selection it received, and another resolves a repository client against a
 * node where nothing listens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Autofac;
using Garvovex.Printing.Sense.Repository;
using Newtonsoft.Json;
using Xunit;

namespace SelneTroPrintingService.Tests
{
    /// <summary>
    /// Reports through the start: the static image comes from a local HTTP server, the online chart from the
    /// renderer stand-in the printing service starts itself.
    /// </summary>
    public class ReportTests : IDisposable
    {
        private readonly HttpListener _images = new HttpListener();
        private readonly string _imageUrl;
        /// <summary>
        /// xUnit creates a new class instance for each fact, so every fact gets its own folder,
        /// which Dispose deletes.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public ReportTests()
        {
            // Binding to port 0 lets the OS pick a free port. The TCP listener is stopped so that
            // HttpListener can take that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            _imageUrl = $"http://127.0.0.1:{port}/logo.png";
            _images.Prefixes.Add($"http://127.0.0.1:{port}/");
            _images.Start();
            // Serves a freshly drawn PNG for every request, whatever its path. The loop runs until
            // Dispose closes the listener.
            Task.Run(() =>
            {
                while (_images.IsListening)
                {
                    var context = _images.GetContext();
                    using (var bitmap = new Bitmap(120, 80))
                        bitmap.Save(context.Response.OutputStream, System.Drawing.Imaging.ImageFormat.Png);
                    context.Response.Close();
                }
            });
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _images.Close();
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Builds two pages: the first holds only the image node, with placement values given as
        /// fractions, and the second holds only a chart node with pixel dimensions.
        /// </summary>
        private ReportTemplate Template(string document, float width, float height) => new ReportTemplate
        {
            Document = document,
            Width = width,
            Height = height,
            Pages = new List<List<ReportTemplate.Node>>
            {
                new List<ReportTemplate.Node> { new ReportTemplate.Node { Image = _imageUrl, Left = 0.1f, Top = 0.1f, Width = 0.5f, Height = 0.3f } },
                new List<ReportTemplate.Node> { new ReportTemplate.Node { Chart = "chart1", App = "Sales", Type = "barchart", PixelWidth = 300, PixelHeight = 200 } }
            }
        };

        [Fact]
        public void PdfTemplateGivesAPageForTheImageAndOneForTheRenderedChart()
        {
            var output = Path.Combine(_folder, "report.pdf");
            var meta = Program.Run(Template("pdf", 210, 297), output);

            Assert.Equal("application/pdf", meta.MediaType);
            var pdf = File.ReadAllText(output);
            // In PDF syntax, "/Count 2" is the page-tree count. The two /Width /Height pairs are
            // image dictionaries matching the served 120x80 PNG and the 300x200 chart.
            Assert.Contains("/Count 2", pdf);
            Assert.Contains("/Width 120/Height 80", pdf);
            Assert.Contains("/Width 300/Height 200", pdf);
        }

        /// <summary>
        /// The start runs as its own program, from its own folder (where its settings find the renderer stand-in): in the
        /// tests' AppDomain, Mono's System.Web, which the engine connection uses, hides the app settings from later reports.
        /// </summary>
        [Fact]
        public void FieldFilterIsSelectedOnTheEngineAndTheReportIsStillProduced()
        {
            var engine = new EngineStandIn.Engine();
            // The setup messages go straight to a session before the server starts. They create
            // and open the Sales app, load two Country rows and reload, so the data exists when
            // the report connects.
            var setup = engine.OpenSession("/");
            setup.Handle("{id:1,method:'CreateApp',params:['Sales']}");
            setup.Handle("{id:2,method:'OpenApp',params:['Sales']}");
            setup.Handle("{id:3,handle:1,method:'SetScript',params:['LOAD * INLINE [\\nCountry, Sales\\nSweden, 10\\nSpain, 5\\n];']}");
            setup.Handle("{id:4,handle:1,method:'DoReload'}");
            // Port 0 lets the server choose a free port, which is then read back from server.Port.
            using (var server = new EngineStandIn.EngineServer(engine, 0))
            {
                server.Start();
                var template = Template("pdf", 210, 297);
                template.Proxy = $"http://127.0.0.1:{server.Port}";
                template.Filter["Country"] = new[] { "Spain" };
                var templatePath = Path.Combine(_folder, "template.json");
                File.WriteAllText(templatePath, JsonConvert.SerializeObject(template));
                var output = Path.Combine(_folder, "report.pdf");
                // Finds the built executable by swapping the test project's path segment in the
                // base directory for the service project's folder.
                var start = Path.Combine(AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "SelneTroPrintingService.Tests"), "051_SelneTroPrintingService"), "SelneTroPrintingService.exe");

                // The template and output paths are quoted because the temp folder may contain
                // spaces. The fact waits for the process to exit and requires exit code 0.
                using (var process = Process.Start(new ProcessStartInfo("mono", $"\"{start}\" \"{templatePath}\" \"{output}\"") { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }

                // The engine's selection state must hold exactly one selected value, Spain, and
                // the report must still have both pages.
                Assert.Equal("Spain", (string)engine.Apps.Single().Data.SelectionObject()["qSelections"].Single()["qSelected"]);
                Assert.Contains("/Count 2", File.ReadAllText(output));
            }
        }

        [Fact]
        public void PptxTemplateGivesTwoSlides()
        {
            var output = Path.Combine(_folder, "report.pptx");
            var meta = Program.Run(Template("pptx", 720, 540), output);

            Assert.Equal("pptx", meta.FileExtension);
            using (var zip = ZipFile.OpenRead(output))
            {
                // Slides are counted by their part names in the package. The two media entries
                // match the one image node and the one chart.
                Assert.Equal(2, zip.Entries.Count(e => Regex.IsMatch(e.FullName, @"^ppt/slides/slide\d+\.xml$")));
                Assert.Equal(2, zip.Entries.Count(e => e.FullName.StartsWith("ppt/media/")));
            }
        }

        [Fact]
        public void JpegTemplateGivesAJpegOfItsSize()
        {
            var template = Template("jpeg", 400, 250);
            // With the image page removed, only the chart page remains. The JPEG must take the
            // template's 400x250 size, not the chart's 300x200.
            template.Pages.RemoveAt(0);
            var output = Path.Combine(_folder, "report.jpg");
            var meta = Program.Run(template, output);

            Assert.Equal("image/jpeg", meta.MediaType);
            using (var image = Image.FromFile(output))
            {
                Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg, image.RawFormat);
                Assert.Equal(new Size(400, 250), image.Size);
            }
        }

        [Fact]
        public void ImageTypeTheComposerCannotWriteFailsTheReportInsteadOfHanging()
        {
            var template = Template("svg", 300, 200);
            template.Pages.RemoveAt(0);

            var error = Assert.ThrowsAny<Exception>(() => Program.Run(template, Path.Combine(_folder, "report.svg")));
            // GetBaseException unwraps any wrapping exceptions down to the innermost one, which
            // carries the message.
            Assert.Equal("Image type not supported", error.GetBaseException().Message);
        }

        [Fact]
        public void DownloadFromABrokerThatIsNotThereReportsTheErrorInsteadOfNoData()
        {
            var builder = new ContainerBuilder();
            builder.RegisterModule(new Garvovex.Printing.Sense.Module(false, "http://127.0.0.1:4848", _folder, "127.0.0.1", 0, 3600, null));
            // This is registered after the module, so under Autofac's last-registration-wins rule
            // ClosedNode replaces the module's default ILocalNode.
            builder.RegisterInstance(new ClosedNode()).As<ILocalNode>();
            using (var container = builder.Build())
            {
                object outcome = null;
                // outcome is read right after the call, so the error callback must already have
                // run by the time the call returns, and it must have passed an Exception.
                container.Resolve<ILocalRepositoryClient>().DownloadDataAsyncFromBroker("logo.png", data => outcome = data, error => outcome = error);

                Assert.IsAssignableFrom<Exception>(outcome);
            }
        }

        /// <summary>
        /// A node whose services are on a loopback port nothing listens on.
        /// </summary>
        private class ClosedNode : ILocalNode
        {
            /// <summary>
            /// Port 1 on loopback, which all three URIs share.
            /// </summary>
            public Uri LocalProxy { get; } = new Uri("http://127.0.0.1:1/");
            public Uri LocalRepository => LocalProxy;
            public Uri LocalBroker => LocalProxy;
        }
    }
}
