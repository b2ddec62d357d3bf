using System;
using EngineStandIn;
using StandInEngine = EngineStandIn.Engine;

namespace Garvovex.Engine.Tests
{
    /// <summary>
    /// A stand-in engine on a free port of 127.0.0.1 and a location pointing at it.
    /// </summary>
    internal sealed class EngineFixture : IDisposable
    {
        private readonly EngineServer _server;

        public EngineFixture(bool desktopMode = true)
        {
            Engine = new StandInEngine(desktopMode);
            _server = new EngineServer(Engine, 0);
            _server.Start();
            Location = Garvovex.Engine.Location.FromUri(new Uri($"ws://127.0.0.1:{_server.Port}"));
            Location.AsDirectConnectionToPersonalEdition(_server.Port);
        }

        public StandInEngine Engine { get; }
        public ILocation Location { get; }

        public void Dispose()
        {
            _server.Dispose();
        }
    }
}
