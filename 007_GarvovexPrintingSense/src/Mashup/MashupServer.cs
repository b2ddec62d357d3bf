/*
 * Owns one remote mashup rendering driver and keeps it usable across failures. The constructor
 * stores a closure that creates and configures the driver through the RPC server and registers it
 * with a lease sponsor, then runs it at once. Render calls pass through KeepBrowserAlive, which
 * restarts the driver on remoting or null-reference errors and retries. Starting, killing and
 * disposing all happen under one lock, and a null closure marks the server as disposed.
 */
using System;
using System.Drawing;
using Garvovex.Printing.Rendering.CefSharp.Communication;
using Garvovex.Printing.Rendering.CefSharp.Rendering;
using Garvovex.Printing.Sense.Repository;
using SelneTro.Logging;
using SelneTro.Common.Communication.REST.Server;


namespace Garvovex.Printing.Sense.Mashup
{
    public class MashupServer : IDisposable
    {
        private readonly IRpcServer _rpcServer;
        private MashupDriver _mashupDriver;
        /// <summary>
        /// Also serves as the disposed flag: Dispose sets it to null and ThrowDisposed checks for
        /// that.
        /// </summary>
        private Action _initialize;
        /// <summary>
        /// Keeps the remoting leases renewed for the driver, its export storage proxy and, during
        /// Render, the call context proxy.
        /// </summary>
        private System.Runtime.Remoting.Lifetime.ClientSponsor _sponsor;
        public readonly Guid Id;
        private readonly object _browserLock = new object();
        private IQSLog _logger;
        /// <summary>
        /// The retry loop counts from this value down to 0, so a request gets at most two attempts.
        /// </summary>
        private const Int32 BrowserRestartRetryPerRequest = 1;

        public MashupServer(IRpcServer rpcServer, Uri serverHost, bool isServer, IExportStorage exportStorage, IQSLogManager qsLogManager, WebRendererSettings webRendererSettings)
        {
            Id = Guid.NewGuid();
            _rpcServer = rpcServer;
            _logger = qsLogManager.GetLogger(Facility.Core, GetType());
            _initialize = () =>
            {
                lock (_browserLock)
                {
                    var driver = rpcServer.GetClient(new RemotingClientOptions
                        {
                            NoProxyServer = webRendererSettings.NoProxyServer,
                            ProxyAutoDetect = webRendererSettings.ProxyAutoDetect,
                            ProxyServer = webRendererSettings.ProxyServer
                        }).CreateDriver(typeof(MashupDriver)) as MashupDriver;

                    driver.ServerHost = serverHost;
                    driver.IsServer = isServer;
                    driver.ExportStorage = new RepositoryProxy(exportStorage);
                    driver.WsPath = webRendererSettings.WsPath;
                    driver.SnapshotEqualityThreshold = webRendererSettings.SnapshotEqualityThreshold;
                    driver.SnapshotMaxCount = webRendererSettings.SnapshotMaxCount;

                    driver.RenderJsTimeoutMsec = webRendererSettings.RemoteRequestJsTimeoutMsec;
                    driver.Start();

                    _sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();
                    _sponsor.Register(driver);
                    _sponsor.Register(driver.ExportStorage);
                    _mashupDriver = driver;
                }
            };
            // Starts the first driver; KillBrowser does nothing here because no driver exists yet.
            RestartBrowserServer();
        }

        ~MashupServer()
        {
            // Dispose is guarded by the null closure, so running it from both Dispose and the
            // finalizer does the work once.
            Dispose();
        }

        public void Dispose()
        {
            // Checked again inside the lock so two concurrent Dispose calls cannot both kill the
            // driver.
            if (_initialize == null)
                return;
            lock (_browserLock)
            {
                if (_initialize == null)
                    return;
                KillBrowser(false);
                // KillBrowser returns before closing the sponsor when no driver exists, so the
                // sponsor is also closed here.
                if (_sponsor != null)
                {
                    _sponsor.Close();
                    _sponsor = null;
                }
                _initialize = null;
            }
        }

        private void ThrowDisposed()
        {
            lock (_browserLock)
            {
                if (_initialize == null)
                    throw new ObjectDisposedException(typeof(MashupServer).ToString());
            }
        }

        /// <summary>
        /// With throwRemotingException false, a remoting error during shutdown is ignored and other
        /// errors are logged; the driver field is cleared either way.
        /// </summary>
        private void KillBrowser(bool throwRemotingException)
        {
            if (_mashupDriver == null)
                return;
            try
            {
                // Waits up to 15 seconds for the browser to shut down.
                _rpcServer.ShutDownBrowser(_mashupDriver, TimeSpan.FromSeconds(15));
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                if (throwRemotingException)
                    throw;
            }
            catch (Exception ex)
            {
                _logger.Error($"_rpcServer.ShutDownBrowser raised error: {ex}");
                //Ok, it's already been killed or something went wrong and there's no use in continuing or raising any more exceptions.
            }
            finally
            {
                _mashupDriver = null;
            }
            try
            {
                if (_sponsor != null)
                    try
                    {
                        _sponsor.Close();
                    }
                    catch (Exception ex)
                    {
                        _logger.Error($"sponsor.Close raised error: {ex}");
                    }
                    finally
                    {
                        _sponsor = null;
                    }
            }
            catch (System.Runtime.Remoting.RemotingException)
            {
                _sponsor = new System.Runtime.Remoting.Lifetime.ClientSponsor();
            }
        }

        /// <summary>
        /// The lock is reentrant, so the closure's own lock on the same object nests here; a
        /// disposed server throws ObjectDisposedException instead of restarting.
        /// </summary>
        private void RestartBrowserServer()
        {
            lock (_browserLock)
            {
                ThrowDisposed();
                KillBrowser(false);
                _initialize();
            }
        }

        /// <summary>
        /// Runs a remote call with recovery. Remoting and null-reference errors, such as a call on
        /// a driver already cleared, restart the driver and retry. MashupLoadException and any
        /// other error stop at once. Every failure is rethrown as InvalidOperationException with
        /// the original as the inner exception, and a failure on the last attempt still restarts
        /// the driver before that.
        /// </summary>
        private T KeepBrowserAlive<T>(Func<T> code)
        {
            T result = default(T);
            Exception ex = null;
            for (int i = BrowserRestartRetryPerRequest; i >= 0; i--)
            {
                ex = null;
                try
                {
                    // The delegates read _mashupDriver when they run, so a retry uses the driver
                    // created by the restart.
                    result = code();
                    break;
                }
                catch (System.Runtime.Remoting.RemotingException remoteEx)
                {
                    ex = remoteEx;
                    RestartBrowserServer();
                }
                catch (NullReferenceException nullExc)
                {
                    ex = nullExc;
                    RestartBrowserServer();
                }
                catch (MashupLoadException loadEx)
                {
                    ex = loadEx;
                    break;
                }
                catch (Exception e)
                {
                    ex = e;
                    break;
                }
            }
            if (ex != null)
                throw new InvalidOperationException($"Remote code could not be executed, error: {ex.Message}.\nCheck the inner exception for details.", ex);
            return result;
        }

        public byte[] RenderOfflineSnapshot(ICallContext callContext, string snapshotData, int dpi, int width, int height, ImageType imageType, string languageCode, bool transparentBackground, string themeName, int timeoutMsec, out int queueTime)
        {
            // Lambdas cannot capture out parameters, so the remote call writes into locals that
            // are copied out afterwards; the render time is dropped.
            var dummyQueueTime = 0;
            var dummyRenderTime = 0;

            var type = CastImageType(imageType);

            var callContextProxy = new CallContextProxy(callContext);
            var bytes = KeepBrowserAlive(() => _mashupDriver.RenderOfflineSnapshot(callContextProxy, snapshotData, dpi, width, height, type, languageCode, transparentBackground, themeName, timeoutMsec, out dummyQueueTime, out dummyRenderTime));
            queueTime = dummyQueueTime;
            return bytes;
        }

        public byte[] Render(ICallContext callContext, string appId, string identity, string typeId, string objId, int width, int height, int dpi, ImageType imageType, int timeout, out int queueTime, out int renderTime)
        {
            var callContextProxy = new CallContextProxy(callContext);
            var dummyQueueTime = 0;
            var dummyRenderTime = 0;

            var type = CastImageType(imageType);
            // The local copy keeps registration and unregistration on the same sponsor even if a
            // restart replaces the field meanwhile.
            var sponsor = _sponsor;
            sponsor?.Register(callContextProxy);

            byte[] bytearray = null;
            try
            {
                bytearray = KeepBrowserAlive(() => _mashupDriver.Render(callContextProxy, appId, identity, typeId, objId, new Size(width, height),
                        dpi, type, timeout, out dummyQueueTime, out dummyRenderTime));
            }
            finally
            {
                // Unregistered in finally so the call context proxy leaves the sponsor even when
                // rendering throws.
                sponsor?.Unregister(callContextProxy);
            }
            queueTime = dummyQueueTime;
            renderTime = dummyRenderTime;

            return bytearray;
        }

        internal byte[] Render(ICallContext callContext, Connection.IImageUrlObject imageUrlObject, int dpi, int width, int height, ImageType imageType, int timeout, out int queueTime)
        {
            var dummyRenderTime = 0;
            Type type;
            string appId;
            string identity;
            string id;
            imageUrlObject.GetUrlComponents(out type, out appId, out identity, out id);
            string typeId;
            // Snapshot is checked before Sheet, and subclasses match too; any other type is
            // rendered as an object.
            if (typeof(Connection.Snapshot).IsAssignableFrom(type))
                typeId = "snapshot";
            else if (typeof(Connection.Sheet).IsAssignableFrom(type))
                typeId = "sheet";
            else
                typeId = "object";

            // The render time from the core overload is discarded; only the queue time reaches the
            // caller.
            return Render(callContext, appId, identity, typeId, id, width, height, dpi, imageType, timeout, out queueTime, out dummyRenderTime);
        }

        /// <summary>
        /// Maps the enum by member name, ignoring case. The printing core and the renderer now share
        /// 027's ImageType, so every name maps to itself.
        /// </summary>
        private ImageType CastImageType(ImageType imgType)
        {
            ImageType type;
            if (!Enum.TryParse(imgType.ToString(), true, out type))
            {
                throw new InvalidOperationException($"The {imgType} is not supported in the new system");
            }

            return type;
        }
    }
}
