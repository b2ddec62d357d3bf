/*
 * Owns the networking between this service and the external web renderer. That is a gRPC channel
 * and ScreenShooter client to the renderer, one GrpcResourceProxyService per gRPC routing target
 * and, outside desktop mode, a WebSocketProxy. StartNetworking builds them once under _lock and
 * then sets _networkStarted. GetOrRegisterMashupServer waits on that event before creating or
 * reusing MashupGrpcServer instances, which are keyed by proxy URL and reference counted.
 * UnregisterMashupServer disposes a server when its count drops to zero, and StopNetworking
 * releases one reference per server, shuts down the renderer process and channel, and stops the
 * proxies.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using Engine.Navigator.SelneTro.SDK.Rendering;
using Grpc.Core;

using SelneTro.Client;
using SelneTro.Logging;
using Garvovex.Printing.Sense.Logging;
using ReportingWebRenderer;
using System.Collections.Specialized;
using System.Web;
using Garvovex.Printing.Sense.Mashup.WebSocketProxy;
using Garvovex.Printing.Sense.Repository;
using Garvovex.Printing.Sense.Mashup.ResourceProxy;
using Garvovex.Printing.Sense.Routing;
using Garvovex.Printing.Sense.Routing.Configuration;
using System.Security.Cryptography.X509Certificates;

namespace Garvovex.Printing.Sense.Mashup
{
    public class RenderingManager : IDisposable

    {
        private static readonly Type _declaringType = MethodBase.GetCurrentMethod().DeclaringType;

        /// <summary>
        /// Matches a -grpc-addr= argument, quoted or not and in any letter case, so StartNetworking
        /// can detect or replace it in ExeArgs.
        /// </summary>
        private static readonly Regex GrpcAddrRegex = new Regex(@"\-grpc\-addr\=\""?(?<addr>\S+)\""?", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

        /// <summary>
        /// Guards the started and stopped flags, the server dictionary and the proxy list; the
        /// start, stop, register and unregister paths all take it.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Signalled when StartNetworking finishes and reset by StopNetworking;
        /// GetOrRegisterMashupServer waits on it.
        /// </summary>
        private readonly ManualResetEventSlim _networkStarted = new ManualResetEventSlim(false);
        /// <summary>
        /// Keyed by the proxy URL's AbsoluteUri.
        /// </summary>
        private readonly Dictionary<string, IMashupServer> _registerdMashupServers = new Dictionary<string, IMashupServer>();
        private readonly List<GrpcResourceProxyService> _grpcProxyServers = new List<GrpcResourceProxyService>();

        private readonly DriverManager _driverManager;
        public readonly WebRendererSettings WebRendererSettings;
        private readonly bool _isDesktopMode;
        private bool _started;
        private bool _stopped;
        private X509Certificate2 _garvovexClientCertificate;
        private ScreenShooter.ScreenShooterClient _client;
        private Channel _grpchannel;
        private readonly IQSLogManager _qsLogManager;
        private IQSLog _log;
        private WebSocketProxy.WebSocketProxy _webSocketProxy;

        public RenderingManager(DriverManager driverManager, IQSLogManager qsLogManager, WebRendererSettings webRendererSettings, bool isDesktopMode)
        {
            _driverManager = driverManager;
            _qsLogManager = qsLogManager;
            _log = qsLogManager.GetLogger(Facility.OnPremMashup, _declaringType);
            WebRendererSettings = webRendererSettings;
            _isDesktopMode = isDesktopMode;
        }

        /// <summary>
        /// Runs only once: after a successful start, _started stays true even after StopNetworking,
        /// so later calls return at once.
        /// </summary>
        public void StartNetworking()
        {
            lock (_lock)
            {
                if (_started)
                {
                    return;
                }

                string repositoryConnectionInfo = WebRendererSettings.GetOptions()["grpc-channel-addr"];
                int firstGrpcChannelPort = 52051;

                if (WebRendererSettings.GrpcPortScan && !WebRendererSettings.SkipProcessStart)
                {
                    var lastGrpcPort = firstGrpcChannelPort + 30;
                    repositoryConnectionInfo = "127.0.0.1:" + Utils.GetFirstLocalOpenPort(firstGrpcChannelPort, lastGrpcPort).ToString();

                    var newGrpcArg = "-grpc-addr=\"" + repositoryConnectionInfo + "\"";
                    if (GrpcAddrRegex.IsMatch(WebRendererSettings.ExeArgs))
                    {
                        WebRendererSettings.ExeArgs = GrpcAddrRegex.Replace(WebRendererSettings.ExeArgs, newGrpcArg);
                    }
                    else
                    {
                        WebRendererSettings.ExeArgs = WebRendererSettings.ExeArgs + " " + newGrpcArg;
                    }
                }
                else
                {
                    repositoryConnectionInfo = !string.IsNullOrEmpty(repositoryConnectionInfo) ? repositoryConnectionInfo : $"127.0.0.1:{firstGrpcChannelPort}";

                    var grpcArg = "-grpc-addr=\"" + repositoryConnectionInfo + "\"";
                    if (!GrpcAddrRegex.IsMatch(WebRendererSettings.ExeArgs))
                    {
                        WebRendererSettings.ExeArgs = WebRendererSettings.ExeArgs + " " + grpcArg;
                    }
                }

                // Each gRPC routing target gets its own resource proxy service; targets with other
                // schemes are skipped.
                foreach (var target in WebRendererSettings.Routing.Targets)
                {
                    if (target.Scheme == PrintingRoutingTargetScheme.Grpc)
                    {
                        var builder = new UriBuilder(target.Address);

                        if (target.PortScan) // manupulate the uri, find the open port and create the new uri
                        {
                            int port = builder.Port;
                            var lastGrpcPort = port + 30;
                            var newPort = Utils.GetFirstLocalOpenPort(port, lastGrpcPort);
                            // A non-positive scan result keeps the configured port; the rebuilt
                            // URI is written back to the target either way, so later readers see
                            // the chosen port.
                            if (newPort > 0)
                            {
                                builder.Port = newPort;
                            }

                            target.Address = builder.Uri;
                        }

                        var grpcProxyServer = new GrpcResourceProxyService(_qsLogManager, target.Address.Host, target.Address.Port);
                        grpcProxyServer.Start();
                        _grpcProxyServers.Add(grpcProxyServer);
                    }
                }


                // The channel uses no TLS and takes its message size limits from the settings.
                _grpchannel = new Channel(
                   repositoryConnectionInfo,
                   ChannelCredentials.Insecure,
                   new List<ChannelOption>()
                   {
                       new Grpc.Core.ChannelOption("grpc.max_receive_message_length", WebRendererSettings.GrpcMaxReceiveMessageLength),
                       new Grpc.Core.ChannelOption("grpc.max_send_message_length", WebRendererSettings.GrpcMaxSendMessageLength)
                   });

                _client = new ScreenShooter.ScreenShooterClient(_grpchannel);


                // The client certificate and WebSocket proxy exist only outside desktop mode; in
                // desktop mode both stay null and are passed as null to each new MashupGrpcServer.
                if (!_isDesktopMode)
                {
                    _garvovexClientCertificate = Utils.GetGarvovexClientCertificate();
                    int wsFirstPort = 2730;
                    int wsProxyPort = Utils.GetFirstLocalOpenPort(wsFirstPort, unchecked(wsFirstPort + 30));
                    if (string.IsNullOrEmpty(WebRendererSettings.WsHost))
                    {
                        WebRendererSettings.WsHost = "127.0.0.1";
                    }

                    // A WsPort set beforehand is kept, but the proxy below listens on the port
                    // from the 2730 to 2760 scan.
                    if (WebRendererSettings.WsPort == 0)
                    {
                        WebRendererSettings.WsPort = wsProxyPort;
                    }

                    _webSocketProxy = new WebSocketProxy.WebSocketProxy(_qsLogManager, wsProxyPort);

                    _webSocketProxy.Start();
                }

                // Set only after every step has succeeded, so a failed start can be retried.
                _started = true;
                _stopped = false;

                // Releases callers blocked in GetOrRegisterMashupServer.
                _networkStarted.Set();
            }
        }

        /// <summary>
        /// Does nothing unless networking is running. Each registered server loses one reference,
        /// so a server held more than once stays registered and undisposed. The renderer process
        /// and channel are shut down only when SkipProcessStart is not set, and all resource
        /// proxies share one 10-second cancellation token.
        /// </summary>
        public void StopNetworking()
        {
            lock (_lock)
            {
                if (_started && !_stopped)
                {
                    // Copied to an array because UnregisterMashupServer removes entries from the
                    // dictionary during the loop.
                    var mashupServers = _registerdMashupServers.Values.ToArray();
                    _log.Info($"number of alive grpc mashup servers: {mashupServers.Length}");

                    foreach (var mashupServer in mashupServers)
                    {
                        UnregisterMashupServer(mashupServer);
                    }

                    if (!WebRendererSettings.SkipProcessStart && _grpchannel.State != ChannelState.Shutdown)
                    {
                        if (_driverManager.WebrenderProcessIsAliveAndRunning())
                        {
                            _driverManager.ShutDownWebRenderProcess(_client, 15);
                        }
                        _grpchannel.ShutdownAsync().Wait(15);
                    }
                    var cts = new CancellationTokenSource(10000);
                    foreach (var grpcResourceProxyServer in _grpcProxyServers)
                    {
                        grpcResourceProxyServer.Stop(cts.Token);
                    }

                    if (!_isDesktopMode && _webSocketProxy != null)
                    {
                        _log.Info("stopping websocket proxy");
                        _webSocketProxy.Stop();
                        _log.Info("stopped websocket proxy");
                    }
                    _stopped = true;
                    // _started stays true, so later calls to GetOrRegisterMashupServer wait 20
                    // seconds and throw.
                    _networkStarted.Reset();
                }
            }
        }

        /// <summary>
        /// Drops one reference from the server. When the count reaches zero or below, it
        /// unregisters the server's Id from every resource proxy, removes it from the dictionary
        /// and disposes it. A null argument returns at once.
        /// </summary>
        internal void UnregisterMashupServer(IMashupServer mashupServer)
        {
            var server = Interlocked.Exchange(ref mashupServer, null);
            if (server == null)
            {
                return;
            }

            lock (_lock)
            {
                lock (_lock)
                {
                    var proxyKey = server.ProxyUrl();
                    var count = server.DecrementReferenceCount();
                    _log.Info($"grpc mashup server with key: {proxyKey} has reference count: {count}");

                    if (count <= 0)
                    {
                        _log.Info($"disposing grpc mashup server with key: {proxyKey}");
                        foreach (var grpcResourceProxyServer in _grpcProxyServers)
                        {
                            grpcResourceProxyServer.GrpcResourceProxy.UnregisterMashupServer(server.Id());
                        }

                        _registerdMashupServers.Remove(server.ProxyUrl());
                        server.Dispose();
                        _log.Info($"disposed grpc mashup server with key: {proxyKey}");
                    }
                }
            }
        }

        /// <summary>
        /// Blocks up to 20 seconds for StartNetworking and throws if it has not finished, and
        /// returns null if networking was stopped after that wait. An existing server for the same
        /// URL gets its reference count raised and is returned as is, so isServer and exportStorage
        /// matter only when a new server is created. Each new server's Id is registered with every
        /// resource proxy together with its export storage.
        /// </summary>
        internal IMashupServer GetOrRegisterMashupServer(Uri proxyUrl, bool isServer, IExportStorage exportStorage)
        {
            if (!_networkStarted.Wait(TimeSpan.FromSeconds(20)))
            {
                throw new InvalidOperationException("The remoting server has not started yet");
            }

            lock (_lock)
            {                
                if (_stopped)
                {
                    return null;
                }
                IMashupServer mashupServer;
                // Looks up and adds by AbsoluteUri, the form ProxyUrl() gives when the server is
                // removed.
                if (_registerdMashupServers.TryGetValue(proxyUrl.AbsoluteUri, out mashupServer))
                {
                    mashupServer.IncrementReferenceCount();
                    return mashupServer;
                }

                var featureFlags = ParseFeatureFlags(proxyUrl);
                var grpcMashupServer = new MashupGrpcServer(_driverManager, _qsLogManager, WebRendererSettings, _client, featureFlags, proxyUrl, isServer, _grpcProxyServers, _garvovexClientCertificate, _webSocketProxy);

                foreach (var grpcResourceProxyServer in _grpcProxyServers)
                {
                    grpcResourceProxyServer.GrpcResourceProxy.RegisterMashupServer(grpcMashupServer.Id(), exportStorage);
                }

                _registerdMashupServers.Add(proxyUrl.AbsoluteUri, grpcMashupServer);

                return grpcMashupServer;
            }
        }

        /// <summary>
        /// Keeps the first feature query parameter starting with strategy_, in any case, and stores
        /// the rest of it under the key strategy_. For example ?feature=x&amp;feature=Strategy_2
        /// gives strategy_=2. Other flags are dropped, and a URI without feature parameters gives
        /// an empty collection.
        /// </summary>
        private NameValueCollection ParseFeatureFlags(Uri uri)
        {
            var ff = new NameValueCollection();
            var nameValueCollection = HttpUtility.ParseQueryString(uri.Query);
            var featureParameters = nameValueCollection.GetValues("feature");
            if (featureParameters != null && featureParameters.Length > 0)
            {
                var featureFlags = new List<string>(featureParameters);
                var flag = featureFlags.Find(f => f.StartsWith(FeatureFlagPrefix.StrategyVersion, StringComparison.InvariantCultureIgnoreCase));
                if (!string.IsNullOrEmpty(flag))
                {
                    ff.Add(FeatureFlagPrefix.StrategyVersion, flag.Substring(FeatureFlagPrefix.StrategyVersion.Length));
                }
            }

            return ff;
        }

        /// <summary>
        /// Disposes only the start event; it does not stop networking or the proxies.
        /// </summary>
        public void Dispose()
        {
            _networkStarted.Dispose();
        }

        public struct FeatureFlagPrefix
        {
            public const string StrategyVersion = "strategy_";
        }
    }
}
