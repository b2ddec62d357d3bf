using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Engine.Communication.IO;

namespace Garvovex.Engine.Communication
{
    /// <summary>
    /// One JSON-RPC connection to the engine, opened for a location and a session.
    /// </summary>
    public interface IGarvovexConnection : SelneTro.JsonRpc.IRpcConnection, IDisposable
    {
        ISession Session { get; }
        string SessionToken { get; }
        Uri ServerUri { get; }
        Dictionary<string, string> SessionSpecificWebsocketParameters { get; set; }

        /// <summary>
        /// Checks that the engine answers; throws when it does not.
        /// </summary>
        void Ping();
        Task PingAsync();

        Task SendAsync(Request request);
        Task<T> SendAsync<T>(Request request, Func<Response, T> onResult);
    }
}
