/*
 * Hosts the server end of a cross-process link to a browser process. StartRemotingServer publishes
 * an IRpcServer endpoint on an IPC channel. GetClient, or
 * StartClientProcessAndRegisterWithRemoting, launches this same executable with that endpoint on
 * its command line and blocks until the child calls RegisterClient or exits. The live client is
 * pinged before reuse and replaced when the ping fails with a RemotingException. CloseClient shuts
 * the child down, kills it if it is still running and clears the client, and
 * ShutDownRemotingServer then also releases the channel thread. StartRemotingServer must run
 * first, because launching waits for the endpoint.
 */
using CommandLine;
using Garvovex.Printing.Rendering.CefSharp.Rendering;
using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Serialization.Formatters;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using Garvovex.Printing.Rendering.CefSharp.Util;
using Microsoft.Win32.SafeHandles;

namespace Garvovex.Printing.Rendering.CefSharp.Communication
{
    public class RemotingServer : IRpcServer, IDisposable
    {

        /*
         * This class acts as the client object in the remote marshalling across appdomains.
         * It starts, registers and keeps track of the lifetime of the browser handling process.
         */

        private bool _disposed;
        /// <summary>
        /// Set by RegisterClient and reset before each launch, so the launcher waits only for the
        /// new child's registration.
        /// </summary>
        private readonly ManualResetEventSlim _clientAssigned = new ManualResetEventSlim(false); // For synching the threads used to handle the remoted object.
        /// <summary>
        /// Set once the endpoint is published. Launches wait on it.
        /// </summary>
        private readonly ManualResetEventSlim _serverStarted = new ManualResetEventSlim(false); // For synching the threads used to handle the remoted object.
        /// <summary>
        /// Keeps the channel thread alive. Setting it tears the endpoint down.
        /// </summary>
        private readonly ManualResetEvent _killer = new ManualResetEvent(false);
        /// <summary>
        /// Read and written from several threads, some of them outside any lock.
        /// </summary>
        private volatile IRpcClient _remotingClient;
        private Process _remotingClientProcess;
        /// <summary>
        /// Renews the client's remoting lease while it is registered, so the client outlives its
        /// one-minute initial lease.
        /// </summary>
        private volatile ClientSponsor _sponsor = new ClientSponsor();
        /// <summary>
        /// Serializes launching and closing the child process.
        /// </summary>
        private readonly object _sync = new object();
        /// <summary>
        /// Guards the re-read, ping and replace steps in GetClient.
        /// </summary>
        private readonly object _clientAssignLock = new object();

        private readonly Type _loggerModuletype;
        private IpcChannel _ipcChannel;
        private readonly string _remoteObjUri;

        public RemotingServer(Type loggerModuletype)
        {
            _loggerModuletype = loggerModuletype;
            // The endpoint is published under this object URI, which is appended to the channel
            // URI on the child's command line.
            _remoteObjUri = typeof(RemoteSubscription).Name + ".rem";
        }

        void IRpcServer.RegisterClient(IRpcClient remotingClient)
        {
            // Runs on a remoting thread when the child calls in. The client is stored before the
            // event is set, so the waiting launcher reads the new client.
            _remotingClient = remotingClient;
            var marshalByRefObject = remotingClient as MarshalByRefObject;
            if (marshalByRefObject != null)
                _sponsor.Register(marshalByRefObject);
            _clientAssigned.Set();
        }

        public void StartRemotingServer()
        {
            // Reset so that callers wait for this new endpoint rather than an earlier one.
            _serverStarted.Reset();
            // The task owns the channel for its whole life and blocks on _killer, occupying one
            // thread-pool thread until shutdown.
            Task.Factory.StartNew(() =>
            {
                var clientChannelName = typeof(RemotingClient).FullName;
                var binaryServerFormatterSinkProvider = new BinaryServerFormatterSinkProvider { TypeFilterLevel = TypeFilterLevel.Full };
                IDictionary properties = new Hashtable();
                properties["name"] = "ipc";
                properties["priority"] = "20";
                properties["portName"] = $"{clientChannelName}:{Process.GetCurrentProcess().Id}";
                properties["authorizedGroup"] = WindowsIdentity.GetCurrent().Name;
                _ipcChannel = new IpcChannel(properties, null, binaryServerFormatterSinkProvider);

                // Registration errors are ignored, and publishing continues.
                try { ChannelServices.RegisterChannel(_ipcChannel, false); } catch{}

                var remoteSubscription = new RemoteSubscription(this);
                // Publishes a RemoteSubscription that forwards calls to this instance.
                RemotingServices.Marshal(remoteSubscription, _remoteObjUri, typeof(IRpcServer));
                _serverStarted.Set();

                _killer.WaitOne();

                // Disconnecting first stops new calls before the channel is released.
                RemotingServices.Disconnect(remoteSubscription);

                try { ChannelServices.UnregisterChannel(_ipcChannel); } catch{}
            });
        }

        /// <summary>
        /// Returns the lock object. If _sync is null, finalization gets a throwaway lock and any
        /// other caller gets an ObjectDisposedException.
        /// </summary>
        private object CheckDisposedAndGetSync(bool finalizing = false)
        {
            var sync = _sync;
            if (sync != null)
                return sync;

            if (finalizing)
            {
                return new object();
            }
            throw new ObjectDisposedException(typeof(RemotingServer).FullName);
        }

        private void CloseClient(bool finalizing = false, double secondsTimeout = 15)
        {
            lock (CheckDisposedAndGetSync(finalizing))
            {
                // With no client registered there is nothing to close, so repeated calls do
                // nothing.
                if (_remotingClient == null)
                    return;

                try
                {
                    // Asks the child to close its browsers and stop within the timeout, then
                    // releases the sponsor.
                    _remotingClient.ShutDown(TimeSpan.FromSeconds(secondsTimeout));
                    if (_sponsor != null)
                    {
                        _sponsor.Close();
                        if (finalizing)
                            _sponsor = null;
                    }
                }
                catch (RemotingException)
                {
                    // A RemotingException means the child could not be reached. A fresh sponsor
                    // replaces the old one for the next client, or none is kept when finalizing.
                    _sponsor = finalizing ? null : new ClientSponsor();
                }
                catch (Exception)
                {
                    // If we are not able to shutdown the remoted object, it remains for the SponsorshipTimeout to live.
                }

                // Whatever happened above, a child that is still running is killed and awaited.
                // For example, 15 seconds gives a 15000 ms wait.
                if (_remotingClientProcess != null && !_remotingClientProcess.HasExited)
                {
                    _remotingClientProcess.Kill();
                    _remotingClientProcess.WaitForExit((int)TimeSpan.FromSeconds(secondsTimeout).TotalMilliseconds);
                }
                // Cleared so that the next request launches a new child.
                _remotingClient = null;
            }
        }

        public void ShutDownRemotingServer(double secondsTimeout)
        {
            // Closes in finalizing mode, which drops the sponsor, and only then releases the
            // channel thread.
            CloseClient(true, secondsTimeout);
            _killer.Set();
        }

        public IRpcClient GetClient(RemotingClientOptions options)
        {
            IRpcClient tmp;
            // The lock covers only the read; the first ping runs outside it.
            lock (_clientAssignLock)
                tmp = _remotingClient;
            if (tmp != null)
            {
                try
                {
                    tmp.Ping();
                }
                catch (RemotingException)
                {
                    // The client is re-read under the lock, so only one caller restarts the child.
                    // A caller that arrives after a restart pings the new client and keeps it.
                    lock (_clientAssignLock)
                    {
                        tmp = _remotingClient;
                        try
                        {
                            tmp.Ping();
                        }
                        catch (RemotingException)
                        {
                            // Only a second RemotingException triggers the restart. Other
                            // exceptions from Ping propagate to the caller.
                            CloseClient();
                            tmp = StartClientProcessAndRegisterWithRemoting(options);
                        }
                    }
                }
            }

            // With no client registered yet, a launch starts. The launch itself returns an
            // existing client if another thread finished a launch in the meantime.
            return tmp ?? StartClientProcessAndRegisterWithRemoting(options);
        }

        void IRpcServer.ShutDownBrowser(IRenderBrowserDriver browserDriver, TimeSpan timeout)
        {
            // Forwards to whichever client is current.
            _remotingClient.ShutDownBrowser(browserDriver, timeout);
        }

        public IRpcClient StartClientProcessAndRegisterWithRemoting(RemotingClientOptions options)
        {
            // Read before taking the lock, so a launch finished by another thread during the wait
            // can be detected.
            var tmp = _remotingClient;

            lock (CheckDisposedAndGetSync())
            {
                // The client changed and is non-null, so another caller already launched it.
                if (!ReferenceEquals(tmp, _remotingClient) && _remotingClient != null)
                    return _remotingClient;

                // Blocks until StartRemotingServer has published the endpoint; without that call
                // it never returns.
                _serverStarted.Wait();

                _remotingClient = null;
                _clientAssigned.Reset();

                // The first channel URI, to which the object URI is appended to form the child's
                // --server argument.
                var serverUri = ((ChannelDataStore)_ipcChannel.ChannelData).ChannelUris.FirstOrDefault();

                // Stays empty when there is no entry assembly or no config file, which leaves an
                // empty entry in the argument list.
                var log4NetInFile = "";

                if (Assembly.GetEntryAssembly() != null)
                {

                    var configuration = ConfigurationManager.OpenExeConfiguration(Assembly.GetEntryAssembly().Location);
                    if (File.Exists(configuration.FilePath))
                    {
                        log4NetInFile = $"--logconfigfile=\"{ configuration.FilePath }\"";
                    }
                }

                // Every backslash in every argument is then doubled and the arguments are joined
                // with single spaces. For example, C:\app\x.config becomes C:\\app\\x.config.
                var args = new[]
                {
                    $"--server={serverUri}/{_remoteObjUri}",
                    $"--logmodule=\"{_loggerModuletype.AssemblyQualifiedName.Replace("\"", "\\\"")}\"",
                    log4NetInFile,
                    $"--cef-proxy-auto-detect={(options.ProxyAutoDetect ? 1 : 0)}" ,
                    $"--cef-no-proxy-server={(options.NoProxyServer ? 1 : 0)}",
                    $"--cef-proxy-server=\"{options.ProxyServer?.Replace("\"", string.Empty)}\"",
                    Debugging.GetDebugArgument()
                }.Select(p => p.Replace("\\", "\\\\")).Aggregate((a, b) => a + " " + b);

                // Starts this assembly's own file as the child, hidden and through the shell.
                var processStartInfo = new ProcessStartInfo
                {
                    FileName = Assembly.GetExecutingAssembly().Location,
                    Arguments = args,
                    UseShellExecute = true,
                    WindowStyle = ProcessWindowStyle.Hidden
                };

                _remotingClientProcess = Process.Start(processStartInfo);
                if (_remotingClientProcess == null)
                    throw new InvalidOperationException("The browser handling process could not be started.");
                using (var exited = new ManualResetEvent(false))
                {
                    // Wraps the process handle without taking ownership, so disposing the event
                    // leaves the handle to the Process object.
                    exited.SafeWaitHandle = new SafeWaitHandle(_remotingClientProcess.Handle, false);
                    // Index 0 means RegisterClient ran; index 1 means the child exited first.
                    if (WaitHandle.WaitAny(new WaitHandle[] { _clientAssigned.WaitHandle, exited }) != 0)
                        throw new InvalidOperationException("The browser handling process exited before registering.");
                }

                // RegisterClient set this before it signalled the event.
                return _remotingClient;
            }
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Repeat calls do nothing, and the finalizer path leaves the managed wait handles alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                _clientAssigned?.Dispose();
                _serverStarted?.Dispose();
                _killer?.Dispose();
            }

            _disposed = true;
        }

        ~RemotingServer()
        {
            Dispose(false);
        }
        #endregion
    }
}
