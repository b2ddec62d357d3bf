using Garvovex.Printing.Rendering.CefSharp.Rendering;
using System;

namespace Garvovex.Printing.Rendering.CefSharp.Communication
{
    public class RemoteSubscription : MarshalByRefObject, IRpcServer
    {
        /*
         * This class acts as the server object in the remote marshalling across appdomains.
         * As Remoting requires a parameterless constructor it is not possible to add this as an arg here.
         * Instead we have a field that will be instanced with the base and then by overriding all methods of
         * IRpcServer we can pass the calls to that object.
         *
         * See: https://docs.microsoft.com/en-us/dotnet/framework/remoting/what-is-remoting
         */

        private readonly IRpcServer _remotingServer;

        /// <summary>
        /// With this constructor _remotingServer stays null. RegisterClient then does nothing,
        /// while GetClient and ShutDownBrowser throw NullReferenceException.
        /// </summary>
        public RemoteSubscription() : base() { }

        public RemoteSubscription(IRpcServer remotingServer) : base()
        {
            _remotingServer = remotingServer;
        }

        public void RegisterClient(IRpcClient remotingClient)
        {
            _remotingServer?.RegisterClient(remotingClient);
        }

        public IRpcClient GetClient(RemotingClientOptions options)
        {
            return _remotingServer.GetClient(options);
        }

        public void ShutDownBrowser(IRenderBrowserDriver browserDriver, TimeSpan timeout)
        {
            _remotingServer.ShutDownBrowser(browserDriver, timeout);
        }

        public override object InitializeLifetimeService()
        {
            // null means "lease does not expire"
            return null;
        }
    }
}
