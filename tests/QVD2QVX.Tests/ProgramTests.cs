using System;
using System.IO;
using System.Linq;
using System.Reflection;
using EngineStandIn;
using Garvovex.Engine;
using Xunit;

namespace QVD2QVX.Tests
{
    /// <summary>
    /// The stand-in engine on the address the program names (127.0.0.1:4848).
    /// </summary>
    public sealed class EngineOn4848 : IDisposable
    {
        private readonly EngineServer _server;

        public EngineOn4848()
        {
            // One engine serves all tests in the class, and it uses a fixed port because the
            // program connects to that address.
            Engine = new Engine(desktopMode: true);
            _server = new EngineServer(Engine, 4848);
            _server.Start();
        }

        public Engine Engine { get; }

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    public class ProgramTests : IClassFixture<EngineOn4848>
    {
        private readonly Engine _engine;

        public ProgramTests(EngineOn4848 fixture)
        {
            _engine = fixture.Engine;
        }

        private static string Run(params string[] args)
        {
            // Both binding flags are given so Main is found whether or not it is public.
            var main = Assembly.Load("QVD2QVX").GetType("QVD2QVX.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            var output = new StringWriter();
            var console = Console.Out;
            // Console.Out is process-wide, so it is restored in finally even when Main throws.
            Console.SetOut(output);
            try
            {
                main.Invoke(null, new object[] { args });
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// The call log is shared by every test in the class, so each test counts the calls first
        /// and reads only the later ones.
        /// </summary>
        private string[] CallsSince(int count) => _engine.Calls.Skip(count).ToArray();

        [Fact]
        public void Converts_the_qvd_through_a_temporary_app()
        {
            var start = _engine.Calls.Count;
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

            // The file is never created; only the calls the engine records are checked.
            Run(Path.Combine(folder, "sales.qvd"));

            var calls = CallsSince(start);
            Assert.Contains("CreateApp(QVD2QVX.qvf)", calls);
            // The path appears inside JSON text, where each backslash is doubled.
            Assert.Contains(calls, c => c.StartsWith("CreateConnection") && c.Contains("\"qName\":\"QVD2QVX\"") && c.Contains(folder.Replace("\\", "\\\\")));
            Assert.Contains(calls, c => c.StartsWith("CreateConnection") && c.Contains("\"qName\":\"QVD2QVX2\"") && c.Contains(Directory.GetCurrentDirectory().Replace("\\", "\\\\")));
            var script = calls.Single(c => c.StartsWith("SetScript"));
            Assert.Contains("TABLA:LOAD * FROM [lib://QVD2QVX/sales.QVD](qvd);STORE TABLA INTO [lib://QVD2QVX2/sales.QVX] (QVX)", script);
            // Only the call names before the parenthesis are compared, so the order check ignores
            // arguments.
            var tail = calls.SkipWhile(c => !c.StartsWith("SetScript")).Select(c => c.Split('(')[0]).ToArray();
            Assert.Equal(new[] { "SetScript", "DoReload", "DoSave" }, tail.Take(3));
            // The app must be destroyed last, leaving no app behind in the engine.
            Assert.Equal("DestroyApp(QVD2QVX.qvf)", calls.Last());
            Assert.Empty(_engine.Apps);
        }

        [Fact]
        public void Links_the_current_folder_for_a_bare_file_name()
        {
            var start = _engine.Calls.Count;

            Run("sales.qvd");

            var calls = CallsSince(start);
            Assert.Contains(calls, c => c.StartsWith("CreateConnection") && c.Contains("\"qName\":\"QVD2QVX\"") && c.Contains(Directory.GetCurrentDirectory().Replace("\\", "\\\\")));
            Assert.Empty(_engine.Apps);
        }

        [Fact]
        public void Reuses_a_connection_the_app_already_holds()
        {
            // The app already holds a QVD2QVX connection, so the run should create only QVD2QVX2
            // and still destroy the app.
            var location = Location.FromUri(new Uri("ws://127.0.0.1:4848"));
            location.AsDirectConnectionToPersonalEdition();
            using (var app = location.App(location.CreateAppWithName("QVD2QVX")))
            {
                app.CreateConnection(new Connection { Name = "QVD2QVX", Type = "folder", ConnectionString = "/old" });
            }
            var start = _engine.Calls.Count;

            Run("/new/sales.qvd");

            var created = CallsSince(start).Where(c => c.StartsWith("CreateConnection")).ToArray();
            Assert.Single(created);
            Assert.Contains("\"qName\":\"QVD2QVX2\"", created[0]);
            Assert.Empty(_engine.Apps);
        }

        [Fact]
        public void Without_an_argument_prints_the_usage_and_calls_no_engine()
        {
            var start = _engine.Calls.Count;

            var output = Run();

            Assert.Contains("Parameters missing", output);
            Assert.Contains("QVX2QVX file.qvd", output);
            // No engine call is counted when arguments are missing.
            Assert.Equal(start, _engine.Calls.Count);
        }
    }
}
