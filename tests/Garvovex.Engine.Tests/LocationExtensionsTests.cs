using System.Linq;
using Xunit;

namespace Garvovex.Engine.Tests
{
    public class LocationExtensionsTests
    {
        [Fact]
        public void AppWithNameOrCreate_creates_once_then_finds_the_app()
        {
            using (var engine = new EngineFixture())
            {
                var created = engine.Location.AppWithNameOrCreate("Sales");
                // A lookup that differs only in case finds the existing app, so names match
                // ignoring case and CreateApp runs exactly once.
                var found = engine.Location.AppWithNameOrCreate("sales");

                // Desktop mode names apps as files.
                Assert.Equal("Sales.qvf", created.AppName);
                Assert.Equal(created.AppId, found.AppId);
                Assert.Single(engine.Engine.Apps);
                Assert.Single(engine.Engine.Calls, c => c.StartsWith("CreateApp"));
                // The desktop engine keeps the name as a file name with .qvf added.
                Assert.Equal(new[] { "Sales.qvf" }, engine.Location.GetAppIdentifiers().Select(a => a.AppName));
            }
        }

        [Fact]
        public void AppWithIdOrDefault_is_null_for_an_unknown_id()
        {
            // With desktopMode false the app name stays "Sales" without an extension.
            using (var engine = new EngineFixture(desktopMode: false))
            {
                var app = engine.Location.CreateAppWithName("Sales");

                // Id lookups also ignore case. An unknown id gives null rather than throwing.
                Assert.Equal("Sales", engine.Location.AppWithIdOrDefault(app.AppId.ToUpperInvariant()).AppName);
                Assert.Null(engine.Location.AppWithIdOrDefault("no-such-id"));
            }
        }

        /// <summary>
        /// A null expected call stands for "DestroyApp(&lt;AppId&gt;)", because the id is only
        /// known once the app has been created inside the test.
        /// </summary>
        [Theory]
        [InlineData(true, "DestroyApp(Sales.qvf)")]
        [InlineData(false, null)]
        public void Delete_removes_by_file_name_on_desktop_and_by_id_on_a_server(bool desktopMode, string expectedCall)
        {
            using (var engine = new EngineFixture(desktopMode))
            {
                var app = engine.Location.CreateAppWithName("Sales");

                Assert.True(engine.Location.Delete(app));

                Assert.Empty(engine.Engine.Apps);
                Assert.Contains(expectedCall ?? $"DestroyApp({app.AppId})", engine.Engine.Calls);
            }
        }
    }
}
