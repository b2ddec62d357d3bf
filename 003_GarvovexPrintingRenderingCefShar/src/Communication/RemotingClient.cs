/*
 * Runs in the browser process and serves the host over .NET Remoting. The constructor opens an IPC
 * channel and hands this object to the server's IRpcServer; after that the host calls in to create
 * drivers and shut browsers down. Each created driver is paired with a CefRenderBrowser held only
 * through a weak reference, and killBrowserLock serializes adding, removing and shutting down
 * those browsers. ShutDown closes every browser concurrently, then unregisters the channel and
 * reports through the lost-connection callback.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading.Tasks;
using Autofac;
using Garvovex.Printing.Rendering.CefSharp.Rendering;
using Garvovex.Printing.Rendering.CefSharp.Browser;

using ILog = log4net.ILog;
namespace Garvovex.Printing.Rendering.CefSharp.Communication
{
    class RemotingClient : MarshalByRefObject, IRpcClient
    {
        private readonly Action<Exception> _onLostConnection;
        private readonly object killBrowserLock = new object();
        /* Avoids the problem of multiple threads trying to kill the browser at the same time and that
         * can instead be in a state such as detaching or OnBeforeClose which leads to them being locked.
         */

        private readonly ConcurrentDictionary<IRenderBrowserDriver, WeakReference<CefRenderBrowser>> _browsers = new ConcurrentDictionary<IRenderBrowserDriver, WeakReference<CefRenderBrowser>>();
        private readonly IpcChannel _ipcChannel;
        private readonly ILog _log;
        private readonly int _coresToUse;
        private readonly ICefSharpLoggerFactory _logFactory;

        /// <summary>
        /// The settings apply only while the lease is in its initial state. Each remote call
        /// extends the lease to at least two seconds, and a sponsor gets up to two minutes to
        /// answer before the lease lapses.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(1);
                lease.SponsorshipTimeout = TimeSpan.FromMinutes(2);
                lease.RenewOnCallTime = TimeSpan.FromSeconds(2);
            }
            return lease;
        }

        public RemotingClient(string serverUri, Action<Exception> onLostConnection, int coresToUse, ICefSharpLoggerFactory logFactory)
        {
            if (serverUri == null)
                throw new ArgumentNullException(nameof(serverUri));
            _coresToUse = coresToUse;
            _logFactory = logFactory;
            _log = logFactory.GetLog(GetType());
            // A null callback becomes a no-op.
            _onLostConnection = onLostConnection ?? (e => { });
            var clientChannelName = typeof(RemotingClient).FullName;
            var binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
            IDictionary properties = new Hashtable();
            properties["name"] = "ipc";
            properties["priority"] = "20";
            // The process id makes the port name unique per process, so it differs from the host's
            // channel, which is built from the same type name with the host's id.
            properties["portName"] = $"{clientChannelName}:{Process.GetCurrentProcess().Id}";
            // Only the current Windows user may connect to this channel.
            properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
            _ipcChannel = new IpcChannel(properties, null, binaryServerFormatterSinkProvider);
            // After registering, the constructor connects to the server URI and calls
            // RegisterClient with this object, which releases the host waiting on the new process.
            ChannelServices.RegisterChannel(_ipcChannel, false);
            ((IRpcServer)RemotingServices.Connect(typeof(IRpcServer), serverUri)).RegisterClient(this);
        }

        /// <summary>
        /// Unregisters the channel first, then reports the exception, which is null for an orderly
        /// shutdown.
        /// </summary>
        private void Stop(Exception exception)
        {
            ChannelServices.UnregisterChannel(_ipcChannel);
            _onLostConnection?.Invoke(exception);
        }

        /// <summary>
        /// Used to check if the remote instance is alive.
        /// </summary>
        void IRpcClient.Ping()
        {

        }

        void IRpcClient.ShutDown(TimeSpan timeout)
        {
            IRenderBrowserDriver[] drivers;
            lock (killBrowserLock)
            {
                // Takes a snapshot of the drivers under the lock. The per-driver shutdowns run on
                // separate tasks, and each removes its own entry.
                drivers = _browsers.Keys.ToArray();
            }
            var tasks = new System.Collections.Generic.List<Task>();
            foreach (var driver in drivers)
            {
                tasks.Add(Task.Factory.StartNew(() =>
                {
                    ((IRpcClient)this).ShutDownBrowser(driver, timeout);
                }));
            }
            // Waits for every shutdown task before the channel is unregistered. An exception in
            // any task surfaces here as an AggregateException, and then Stop is not reached.
            Task.WaitAll(tasks.ToArray());

            Stop(null);
        }

        void IRpcClient.ShutDownBrowser(IRenderBrowserDriver browserDriver, TimeSpan timeout)
        {
            lock (killBrowserLock)
            {

                WeakReference<CefRenderBrowser> refCefRenderBrowser;
                // TryRemove under the lock makes each driver shut down at most once. A second
                // call, or a call for an unknown driver, returns immediately.
                if (!_browsers.TryRemove(browserDriver, out refCefRenderBrowser))
                    return;

                CefRenderBrowser browser;
                // If the browser has already been garbage-collected, nothing remains to close.
                if (refCefRenderBrowser.TryGetTarget(out browser))
                {
                    // The browser is disposed only when its ShutDown reports success.
                    if (browser.ShutDown(timeout))
                        browser.Dispose();
                }
            }
        }

        IRenderBrowserDriver IRpcClient.CreateDriver(Type driverType)
        {
            // The type must implement IRenderBrowserDriver and be a MarshalByRefObject so the host
            // receives a proxy. Activator also needs a public parameterless constructor.
            if (!driverType.IsAssignableTo<IRenderBrowserDriver>() || !driverType.IsAssignableTo<MarshalByRefObject>())
                throw new InvalidCastException();

            var browserDriver = (IRenderBrowserDriver)Activator.CreateInstance(driverType);
            var browser = new CefRenderBrowser(browserDriver, _coresToUse, _logFactory);
            lock (killBrowserLock)
            {
                // The entry is added before ConfigureBrowser runs, so a concurrent shutdown
                // already sees the new browser.
                _browsers.TryAdd(browserDriver, new WeakReference<CefRenderBrowser>(browser));
            }
            browserDriver.ConfigureBrowser(browser);

            return browserDriver;
        }
    }
}
