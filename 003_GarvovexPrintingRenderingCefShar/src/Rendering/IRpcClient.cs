using System;
using Garvovex.Printing.Rendering.CefSharp.Communication;

namespace Garvovex.Printing.Rendering.CefSharp.Rendering
{
    /// <summary>
    /// Declares the remoting contracts: a client that creates drivers by type, answers pings and
    /// shuts down a driver's browser or itself, and a server that registers clients and hands them
    /// out.
    /// </summary>
    public interface IRpcClient
    {
        void ShutDown(TimeSpan timeout);
        void ShutDownBrowser(IRenderBrowserDriver browserDriver, TimeSpan timeout);
        IRenderBrowserDriver CreateDriver(Type driverType);
        void Ping();
    }
    
    public interface IRpcServer
    {
        void RegisterClient(IRpcClient remotingClient);
        IRpcClient GetClient(RemotingClientOptions options);
        void ShutDownBrowser(IRenderBrowserDriver browserDriver, TimeSpan timeout);
    }
}
