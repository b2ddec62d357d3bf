/*
 * Contract for an HTTP connection handler. It holds request handlers keyed by string, reports its
 * run state and unique ID, and can be started, stopped and disposed.
 */
using System;
using System.Collections.Generic;

namespace SelneTro.Common.Communication.Server
{
    public interface IHttpConnectionHandler
    {
        Dictionary<string, IRequestHandler> RequestHandlers { get; }
        HttpConnectionHandlerState RunState { get; }
        Guid UniqueID { get; }
        string ConnectionName { get; set; }
        string ConnectionCategory { get; set; }

        void Dispose();
        void Start();
        void Stop();
    }
}
