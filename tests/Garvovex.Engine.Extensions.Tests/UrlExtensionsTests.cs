using System;
using EngineStandIn;
using Xunit;

namespace Garvovex.Engine.Extensions.Tests
{
    public class UrlExtensionsTests
    {
        [Fact]
        public void SingleUrl_addresses_sheets_and_objects_with_options_and_identity()
        {
            // Port 0 leaves the choice of a free port to the server; the test reads the chosen
            // port back from server.Port.
            using (var server = new EngineServer(new EngineStandIn.Engine(desktopMode: true), 0))
            {
                server.Start();
                var location = Location.FromUri(new Uri($"ws://127.0.0.1:{server.Port}"));
                location.AsDirectConnectionToPersonalEdition(server.Port);
                var appIdentifier = location.CreateAppWithName("Sales");
                // The objects are created and the app disposed before the URLs are built, so
                // SingleUrl works from the location and the app id without an open app.
                using (var app = (App)location.App(appIdentifier))
                {
                    app.CreateGenericObject(new GenericObjectProperties { Info = new NxInfo { Id = "s1", Type = "sheet" } });
                    app.CreateGenericObject(new GenericObjectProperties { Info = new NxInfo { Id = "c1", Type = "barchart" } });
                }

                var sheetUrl = location.SingleUrl(appIdentifier, "s1");
                // The expected URL is built this way. The ws scheme becomes http, and appid is the
                // desktop file name Sales.qvf. The two options are joined by ", ", which is
                // encoded as %20, and Others comes out as callback=external. The identity comes
                // from the session, and obj comes last. s1 was created as a sheet and comes out as
                // sheet=.
                var chartUrl = location.SingleUrl(appIdentifier, "c1", VisualizationOptions.Debug | VisualizationOptions.NoAnimate,
                    CallbackOptions.Others, Session.WithApp(appIdentifier, "abc"));

                Assert.Equal($"http://127.0.0.1:{server.Port}/single?appid=Sales.qvf&sheet=s1", sheetUrl.AbsoluteUri);
                Assert.Equal($"http://127.0.0.1:{server.Port}/single?appid=Sales.qvf&opt=debug,%20noanimate&callback=external&identity=abc&obj=c1", chartUrl.AbsoluteUri);
            }
        }
    }
}
