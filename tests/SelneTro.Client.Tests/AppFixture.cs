using System;
using EngineStandIn;
using Garvovex.Engine;
using Newtonsoft.Json;

namespace SelneTro.Client.Tests
{
    /// <summary>
    /// An app "Sales" with one inline table, opened on a stand-in engine at a free port of 127.0.0.1.
    /// </summary>
    internal sealed class AppFixture : IDisposable
    {
        private readonly EngineServer _server;

        public AppFixture()
        {
            _server = new EngineServer(new EngineStandIn.Engine(), 0);
            _server.Start();
            var location = Location.FromUri(new Uri($"ws://127.0.0.1:{_server.Port}"));
            location.AsDirectConnectionToPersonalEdition(_server.Port);
            App = location.App(location.AppWithNameOrCreate("Sales"));
            App.SetScript("Sales: LOAD * INLINE [\nCountry, Year, Sales\nSweden, 2023, 10\nSweden, 2024, 20\nSpain, 2024, 5\nItaly, 2023, 7\n];");
            App.DoReload();
        }

        public IApp App { get; }

        /// <summary>
        /// Creates an object of the app from its properties' JSON.
        /// </summary>
        public GenericObject Create(string properties)
        {
            return ((App)App).CreateGenericObject(JsonConvert.DeserializeObject<GenericObjectProperties>(properties)).Return;
        }

        public void Dispose()
        {
            App.Dispose();
            _server.Dispose();
        }
    }
}
