/*
 * Proxy settings passed to the browser-process launch, which turns each one into a command-line
 * flag.
 */
using System;

namespace Garvovex.Printing.Rendering.CefSharp.Communication
{
    public class RemotingClientOptions : MarshalByRefObject
    {
        public bool ProxyAutoDetect;
        public bool NoProxyServer;
        public string ProxyServer;
    }
}
