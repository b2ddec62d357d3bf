/*
 * Sends page-render requests to an external web renderer over gRPC and returns the resulting image
 * bytes. Construction starts the renderer process unless that is skipped, creates an offline and
 * an online worker pool, opens one duplex SnapshotChat stream and starts a background reader on
 * it. Each render call builds a SnapshotRequest with a fresh id and stores a RequestMapParameters
 * record in the shared _map. It registers that id with every resource proxy, writes the request
 * under _requestStreamLock, then blocks until the reader completes the record's task or the
 * timeout fires. The bytes are then resized back to the requested size and encoded; stream
 * failures restart the channel and pools, and closing cancels every pending request.
 */
using Google.Protobuf;
using Grpc.Core;
using Newtonsoft.Json;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.Logging;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Routing;
using Garvovex.Printing.Sense.Routing.Configuration;
using ReportingWebRenderer;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Grpc.Core.Interceptors;
using Garvovex.Printing.Sense.Mashup.ResourceProxy;
using Garvovex.Printing.Sense.Mashup.WebSocketProxy;
using ImageFormat = System.Drawing.Imaging.ImageFormat;
using ResourceRoute = ReportingWebRenderer.ResourceRoute;
using Cookie = ReportingWebRenderer.Cookie;

namespace Garvovex.Printing.Sense.Mashup
{
    /// <summary>
    /// Callers can share one instance through Increment/DecrementReferenceCount; nothing inside
    /// this class reads that count.
    /// </summary>
    internal class MashupGrpcServer : IMashupServer
    {
        /// <summary>
        /// Size, resolution, zoom and output type of one image. Each request keeps two of these:
        /// one for what the caller asked for and one for what is actually sent to the renderer.
        /// </summary>
        private class ImageParameters
        {
            public int Dpi;
            public int Height;
            public int Width;
            public double Zoom;

            /// <summary>
            /// Read only from OriginalImageParameters; the scaled-down copy built for the renderer
            /// leaves it at its default.
            /// </summary>
            public ImageType ImageType;
        }

        /// <summary>
        /// Per-request record held in _map under Id. The render thread waits on Tsc, and the reader
        /// task completes it with the image or an exception.
        /// </summary>
        private class RequestMapParameters
        {
            public string Id;

            public ImageParameters OriginalImageParameters;

            /// <summary>
            /// Completed by StartProcessingResponses with bytes or an exception, or cancelled by
            /// CleanMap when the channel closes; the render methods block on its Task.
            /// </summary>
            public TaskCompletionSource<byte[]> Tsc;

            /// <summary>
            /// Either the same object as OriginalImageParameters when no downscale was needed, or a
            /// proportionally shrunk copy that fits the renderer's maximum size.
            /// </summary>
            public ImageParameters WebRendererImageParameters;

            /// <summary>
            /// Compares width, height and Dpi only, ignoring zoom and image type. It is true
            /// whenever both fields reference one object, which is the case for any request within
            /// the size limits.
            /// </summary>
            public bool SameAsOriginal()
            {
                return OriginalImageParameters.Width == WebRendererImageParameters.Width &&
                       OriginalImageParameters.Height == WebRendererImageParameters.Height &&
                       OriginalImageParameters.Dpi == WebRendererImageParameters.Dpi;
            }
        }

        /// <summary>
        /// Base address used as the page URL for both worker pools.
        /// </summary>
        public Uri ServerHost { get; }
        public string ProxyUrl() => ServerHost.AbsoluteUri;

        /// <summary>
        /// Dpi that maps to zoom 1 in the offline path; a 192 Dpi request gives zoom 192 / 96 = 2.
        /// </summary>
        private const float BrowserStandardResolution = 96;

        /// <summary>
        /// Returned by the render methods when the channel cannot be restarted because it has been
        /// shut down for good.
        /// </summary>
        private readonly byte[] _noBytes = new byte[] { };

        private readonly ScreenShooter.ScreenShooterClient _client;
        /// <summary>
        /// Every request id is registered with each of these proxies before it is written and
        /// unregistered once it completes or is abandoned.
        /// </summary>
        private List<GrpcResourceProxyService> _grpcProxyServers;
        private readonly WebSocketProxy.WebSocketProxy _webSocketProxy;
        private readonly NameValueCollection _featureFlags;
        private readonly bool _isServer;
        private IQSLog _logger;
        /// <summary>
        /// Pending requests keyed by request id. Render threads add and remove entries, the reader
        /// task looks them up and removes them, and CleanMap cancels and clears them all.
        /// </summary>
        private readonly ConcurrentDictionary<string, RequestMapParameters> _map;
        /// <summary>
        /// Serialises stream writes, channel creation, closing and restart. Monitor locks are
        /// reentrant, so the nested acquisitions on one thread do not deadlock: the Prepare methods
        /// into WriteIntoChannel, and RestartGrpc into CloseGrpc and CreateGrpcChannel.
        /// </summary>
        private readonly object _requestStreamLock;
        /// <summary>
        /// Set only by CloseGrpc when called with shutDown true, as Dispose does. After that
        /// RestartGrpc returns false and CloseGrpc returns at once, so no new channel is built.
        /// </summary>
        private bool _grpcShutDown;
        private readonly DriverManager _driverManager;
        private readonly WebRendererSettings _webRendererSettings;
        private bool _disposed;
        /// <summary>
        /// Filled only in server mode; it reaches SenseAppInfo through RegisterApp, which is called
        /// only in server mode.
        /// </summary>
        private readonly X509Certificate2Collection _clientCertificates;
        
        /// <summary>
        /// The loop that reads replies from the current stream; a full close waits on it before
        /// disposing the stream.
        /// </summary>
        private Task _responseReaderTask;
        private AsyncDuplexStreamingCall<SnapshotRequest, SnapshotReply> _stream;
        /// <summary>
        /// Null until CreateOfflineWorkerPool succeeds and again after CloseGrpc clears it; a null
        /// id makes RenderOfflineSnapshot restart the channel first.
        /// </summary>
        private string _offlineWorkerPoolId;
        /// <summary>
        /// Null until CreateOnlineWorkerPool succeeds; CloseGrpc does not reset this one.
        /// </summary>
        private string _onlineWorkerPoolId;
        public readonly Guid _id;

        private readonly IQSLogManager _qsLogManager;

        public Guid Id()
        {
            return _id;
        }
        
        /// <summary>
        /// Atomic increment that returns the new count, so concurrent callers each see a distinct
        /// value.
        /// </summary>
        public int IncrementReferenceCount() => Interlocked.Increment(ref _referenceCount);

        /// <summary>
        /// Atomic decrement that returns the new count.
        /// </summary>
        public int DecrementReferenceCount() => Interlocked.Decrement(ref _referenceCount);

        private int _referenceCount;

        /// <summary>
        /// Construction blocks until the renderer process is started (unless skipped), both
        /// CreateWorkerPool calls complete and the stream is open. Any exception from
        /// CreateGrpcChannel propagates out of the constructor.
        /// </summary>
        public MashupGrpcServer(DriverManager driverManager, IQSLogManager qsLogManager,
            WebRendererSettings webRendererSettings, ScreenShooter.ScreenShooterClient client,
            NameValueCollection featureFlags, Uri serverHost, bool isServer, List<GrpcResourceProxyService> grpcProxyServers, 
            X509Certificate2 clientCertificate,
            WebSocketProxy.WebSocketProxy webSocketProxy)
        {
            _featureFlags = featureFlags;
            // Identifies this instance to the resource proxies when requests are registered;
            // online requests also carry it as NavRequestId.
            _id = Guid.NewGuid();
            _disposed = false;
            _map = new ConcurrentDictionary<string, RequestMapParameters>();
            _requestStreamLock = new object();

            _client = client;
            _grpcProxyServers = grpcProxyServers;
            _webSocketProxy = webSocketProxy;
            ServerHost = serverHost;
            _isServer = isServer;

            _driverManager = driverManager;
            _webRendererSettings = webRendererSettings;
            
            // Client certificates are only needed in server mode, where RegisterApp hands them to
            // SenseAppInfo for engine connections.
            if (isServer) {
                _clientCertificates = new X509Certificate2Collection(clientCertificate);
            }

            _logger = qsLogManager.GetLogger(Facility.PrintingWebRendererClient, GetType());
            _qsLogManager = qsLogManager;
            CreateGrpcChannel();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// With v true, this closes the stream, shuts down the offline pool and marks gRPC as
        /// permanently shut down. From the finalizer (v false) only the flag is set, because other
        /// managed objects may already have been finalized by then.
        /// </summary>
        private void Dispose(bool v)
        {
            if (v)
            {
                var baseUri = ServerHost;
                _logger.Info($"Shutting down grpc for MashupGrpcServer {baseUri}...");

                // handleWorkerPoolShutdown true asks the renderer to stop the offline pool and
                // drains the stream; shutDown true blocks every later restart.
                CloseGrpc(true, true);

                _logger.Info($"...shut down grpc for MashupGrpcServer {baseUri}");
            }

            _disposed = true;
        }

        public bool IsDisposed() => _disposed;

        ~MashupGrpcServer()
        {
            Dispose(false);
        }

        /// <summary>
        /// Renders one live object through the online pool and returns encoded bytes, or an empty
        /// array if the channel is permanently shut down. queueTime is always reported as 0.
        /// </summary>
        public byte[] RenderOnline(OnlineRenderParams renderParams, out int queueTime)
        {
            queueTime = 0;
            // Restarts first when no online pool exists yet, or when this class manages the
            // renderer process and that process is no longer running.
            if (_onlineWorkerPoolId == null || (_webRendererSettings.SkipProcessStart == false && !_driverManager.WebrenderProcessIsAliveAndRunning()))
            {
                if (!RestartGrpc())
                {
                    return _noBytes;
                }
            }

            // One timeout covers the whole call: writing into the stream and waiting for the
            // reply.
            using (var cancellationTokenSource = new CancellationTokenSource(renderParams.TimeoutMsec))
            {
                SenseAppInfo appInfo = null;
                try {
                    // In server mode the engine address is resolved and the app is registered with
                    // the WebSocket proxy for the length of this request.
                    if (_isServer) {
                        Uri engineUri;
                        if (string.IsNullOrEmpty(renderParams.EngineUrl)) {
                            if (!TryFindLocalEngine(renderParams.CallContext, "127.0.0.1", renderParams.AppId, out string localEngineUrl))
                            {
                                throw new ApplicationException("The engine URL was not specified and a local Sense engine could not be found");
                            }
                            engineUri = new Uri($"https://{localEngineUrl}");
                        }
                        else if (!Uri.TryCreate(renderParams.EngineUrl, UriKind.Absolute, out engineUri))
                        {
                            throw new ApplicationException(renderParams.EngineUrl + " is not a valid engine absolute URL");
                        }

                        appInfo = RegisterApp(renderParams.AppId, engineUri,
                            renderParams.Identity, renderParams.CallContext.UserDirectory, renderParams.CallContext.UserId);
                    }

                    RequestMapParameters requestMapParameters;
                    // Building the request and writing it happen under _requestStreamLock, so the
                    // pool id placed in the request matches the stream it is written to.
                    if (!PrepareAndStreamOnlineRequest(renderParams, cancellationTokenSource.Token, out requestMapParameters))
                    {
                        throw new CefRenderingException("Unable to write request into GRPC stream");
                    }

                    var tsc = requestMapParameters.Tsc;
                    try
                    {
                        // Task.Wait throws an AggregateException for a faulted or cancelled task,
                        // and OperationCanceledException when the token fires first; the catch
                        // below sorts these cases.
                        tsc.Task.Wait(cancellationTokenSource.Token);
                        return RescaleImageLight(requestMapParameters);
                    }
                    catch (Exception ex)
                    {
                        // Covers the timeout and requests cancelled by CleanMap during a channel
                        // close; a cancelled Tsc makes IsCanceled true.
                        if (cancellationTokenSource.Token.IsCancellationRequested || tsc.Task.IsCanceled || ex is OperationCanceledException) {
                            var strToLog = "Request with id: " + requestMapParameters.Id + " has been canceled or timeout expired. ";
                            _logger.Warn(strToLog);

                            throw new CefRenderingException("Error during GRPC request. " + strToLog);
                        }
                        // A faulted Tsc arrives wrapped, so InnerException holds what the reader
                        // set. A MashupLoadException, which the reader sets for a page-load
                        // timeout, or an RpcException restarts the channel before the error is
                        // reported.
                        if (ex.InnerException != null)
                        {
                            if (ex.InnerException is RpcException || ex.InnerException is MashupLoadException) {
                                RestartGrpc();
                                _logger.Info("Timeout exception: Restart GRPC");
                            }

                            var guid = Guid.NewGuid();
                            // The generated guid is written both into the user-facing message and
                            // into the log line, so the two can be matched.
                            var msg = RenderingErrorMessages.RenderingErrorMessage(ex.InnerException, guid);
                            _logger.Error($"Details error {guid}");
                            throw new CefRenderingException(msg);
                        }
                        // Exceptions without an inner cause end here; the message says the request
                        // will be retried, but that retry happens in the caller, not in this
                        // method.
                        _logger.Info("Request with id: " + requestMapParameters.Id + " will be retried");
                        throw new CefRenderingException("Error during GRPC request: Request with id: " + requestMapParameters.Id + " will be retried");
                    }
                    finally
                    {
                        RequestMapParameters currentRequestMapParameters;

                        // Cleans up even if the reader already removed the entry; TryRemove on a
                        // missing key only returns false, and unregistering is repeated for each
                        // proxy.
                        _map.TryRemove(requestMapParameters.Id, out currentRequestMapParameters);
                        foreach (var grpcProxyServer in _grpcProxyServers) {
                            grpcProxyServer.GrpcResourceProxy.UnregisterRequest(requestMapParameters.Id);
                        }
                    }
                }
                finally
                {
                    // The app is unregistered 500 ms later on a background task, so this method
                    // does not wait for it and errors there are not observed here.
                    if (appInfo != null && _isServer)
                    {
                        Task.Run(async () =>
                        {
                            await Task.Delay(500);
                            UnregisterApp(appInfo);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Asks for the engines valid for the app and probes each one's port with a 10 second
        /// timeout; the first reachable entry wins. Each entry must hold host and port separated by
        /// a colon: "//hostA:1234" loses its slashes to become "hostA:1234", which splits into host
        /// "hostA" and port 1234.
        /// </summary>
        private bool TryFindLocalEngine(ICallContext callContext, string qrsHost, string appId, out string engineUrl)
        {
            engineUrl = null;
            string[] localEngineUrls;
            try {
                localEngineUrls = QRSApi.GetValidEngines(callContext, qrsHost, appId).ToArray();
            }
            catch (Exception e) {
                // A failed query is logged and reported as no engine found, so the caller raises
                // its own "engine not found" error.
                _logger.Error("Fails to check if there are valid engines. " + e.Message + "\n" + e.InnerException);
                return false;
            }
            if (!localEngineUrls.Any())
            {
                _logger.Error("No valid Engine found for App " + appId);
                return false;
            }
            foreach (var url in localEngineUrls) {
                var engineHost = url.Replace("/", "").Split(':');
                if (QRSApi.IsPortOpened(engineHost[0], int.Parse(engineHost[1]), TimeSpan.FromSeconds(10))) {
                    engineUrl = url;
                    return true;
                }
            }
            _logger.Error("No Sense engine is reachable");
            return false;
        }

        /// <summary>
        /// Renders snapshot data through the offline pool. It follows the same wait, error and
        /// cleanup rules as RenderOnline but does no engine lookup or app registration; queueTime
        /// is always 0.
        /// </summary>
        public byte[] RenderOfflineSnapshot(OfflineRenderParams renderParams, out int queueTime)
        {
            queueTime = 0;
            // Restarts when the offline pool id is null, which is also the state CloseGrpc leaves
            // behind, or when a managed renderer process has stopped.
            if (_offlineWorkerPoolId == null || (_webRendererSettings.SkipProcessStart == false && !_driverManager.WebrenderProcessIsAliveAndRunning()))
            {
                if (!RestartGrpc())
                {
                    return _noBytes;
                }
            }

            using (var cancellationTokenSource = new CancellationTokenSource(renderParams.TimeoutMsec))
            {
                RequestMapParameters requestMapParameters;
                if (!PrepareAndStreamOfflineRequest(renderParams, cancellationTokenSource.Token, out requestMapParameters))
                {
                    throw new CefRenderingException("Unable to write request into GRPC stream");
                }

                var tsc = requestMapParameters.Tsc;
                try
                {
                    tsc.Task.Wait(cancellationTokenSource.Token);
                    return RescaleImageLight(requestMapParameters);
                }
                catch (Exception ex)
                {
                    if (cancellationTokenSource.Token.IsCancellationRequested || tsc.Task.IsCanceled || ex is OperationCanceledException)
                    {
                        var strToLog = "Request with id: " + requestMapParameters.Id + " has been canceled or timeout expired. ";
                        _logger.Warn(strToLog);

                        throw new CefRenderingException("Error during GRPC request. " + strToLog);
                    }
                    if (ex.InnerException != null)
                    {
                        if (ex.InnerException is RpcException || ex.InnerException is MashupLoadException) {
                            RestartGrpc();
                            _logger.Info("Timeout exception: Restart GRPC");
                        }

                        var guid = Guid.NewGuid();
                        var msg = RenderingErrorMessages.RenderingErrorMessage(ex.InnerException, guid);
                        _logger.Error($"Details error {guid}");
                        throw new CefRenderingException(msg);
                    }
                    _logger.Info("Request with id: " + requestMapParameters.Id + " will be retried");
                    throw new CefRenderingException("Error during GRPC request: Request with id: " + requestMapParameters.Id + " will be retried");
                }
                finally
                {
                    RequestMapParameters currentRequestMapParameters;

                    // Removes the pending entry and proxy registrations on every exit path,
                    // including timeouts, so late replies for this id are skipped by the reader.
                    _map.TryRemove(requestMapParameters.Id, out currentRequestMapParameters);
                    foreach (var grpcProxyServer in _grpcProxyServers) {
                        grpcProxyServer.GrpcResourceProxy.UnregisterRequest(requestMapParameters.Id);
                    }
                }
            }
        }

        private bool PrepareAndStreamOfflineRequest(OfflineRenderParams renderParams, CancellationToken token, out RequestMapParameters requestMapParameters)
        {
            lock (_requestStreamLock)
            {
                SnapshotRequest snapshotRequest;
                PrepareSnapshotOfflineRequest(renderParams, out snapshotRequest, out requestMapParameters);
                return WriteIntoChannel(snapshotRequest, renderParams.CallContext, requestMapParameters, false, token);
            }
        }

        private bool PrepareAndStreamOnlineRequest(OnlineRenderParams renderParams, CancellationToken token, out RequestMapParameters requestMapParameters)
        {
            lock (_requestStreamLock)
            {
                SnapshotRequest snapshotRequest;
                PrepareSnapshotOnlineRequest(renderParams, out snapshotRequest, out requestMapParameters);
                return WriteIntoChannel(snapshotRequest, renderParams.CallContext, requestMapParameters, false, token);
            }
        }

        /// <summary>
        /// Registers the request and writes it to the stream, retrying at most once. With
        /// restoreGrpc true, the channel is restarted and the request's pool id is replaced, since
        /// the restart creates pools with new ids.
        /// </summary>
        private bool WriteIntoChannel(SnapshotRequest snapshotRequest, ICallContext callContext, RequestMapParameters requestMapParameters, bool restoreGrpc, CancellationToken token) {
            if (restoreGrpc)
            {
                // A request counts as online when its strategy carries SenseOnlineDataV2;
                // otherwise it is sent to the offline pool.
                var isOnlineRequest = snapshotRequest.StrategyParam?.SenseOnlineDataV2 != null;
                if (!RestartGrpc())
                {
                    return false;
                }
                snapshotRequest.WorkerPoolGuid = isOnlineRequest ? _onlineWorkerPoolId : _offlineWorkerPoolId;
            }

            string errMessage;

            try
            {
                lock (_requestStreamLock)
                {
                    // A duplicate id is only logged; the write still goes ahead and the earlier
                    // entry stays in the map.
                    if (!_map.TryAdd(requestMapParameters.Id, requestMapParameters))
                    {
                        errMessage = "Duplicate map key for request id: " + requestMapParameters.Id;
                        _logger.Error(errMessage);
                    }

                    foreach (var grpcProxyServer in _grpcProxyServers) {
                        grpcProxyServer.GrpcResourceProxy.RegisterRequest(snapshotRequest.RequestId, _id, callContext);
                    }

                    // The gRPC request stream accepts one pending write at a time, which the lock
                    // guarantees. Waiting with the token bounds the write by the caller's timeout.
                    _stream.RequestStream.WriteAsync(snapshotRequest).Wait(token);
                    return true;
                }
            }
            catch (OperationCanceledException ex) when (ex.CancellationToken.Equals(token))
            {
                _logger.Error("request timed out", ex);
            }
            catch (Exception ex)
            {
                _logger.Error("Troubles with GRPC channel", ex);
                // The entry is removed before the retry because the restart runs CleanMap, which
                // would otherwise cancel this request's Tsc; the retry adds it back.
                if (!restoreGrpc) {
                    RequestMapParameters removedRequestMapParameters;
                    _map.TryRemove(requestMapParameters.Id, out removedRequestMapParameters);
                    return WriteIntoChannel(snapshotRequest, callContext, requestMapParameters, true, token);
                }
            }

            return false;
        }

        private static Uri ComposeUriPaths(string baseUrl, string path)
        {
            if (String.IsNullOrEmpty(baseUrl))
            {
                return new Uri(path);
            }
            else if (String.IsNullOrEmpty(path))
            {
                return new Uri(baseUrl);
            }

            var uri = new UriBuilder(baseUrl);

            // Trimming both sides leaves exactly one slash at the join, whatever slashes either
            // part carries.
            var composedPath = uri.Path.TrimEnd('/') + '/' + path.TrimStart('/');
            uri.Path = composedPath;
            return uri.Uri;
        }

        /// <summary>
        /// The id is a GUID in "N" format (32 hex digits without hyphens). An image larger than the
        /// renderer's maximum in either direction is shrunk by one factor that fits both limits:
        /// with a 4000x4000 limit, 8000x2000 at 200 Dpi gives factors 0.5 and 2, so 0.5 is used and
        /// the renderer gets 4000x1000 at 100 Dpi with half the zoom. RescaleImageLight later
        /// restores 8000x2000.
        /// </summary>
        private void PrepareSnapshotOnlineRequest(OnlineRenderParams renderParams,
            out SnapshotRequest snapshotRequest, out RequestMapParameters requestMapParameters) {
            requestMapParameters = new RequestMapParameters
            {
                Id = Guid.NewGuid().ToString("N"),
                OriginalImageParameters = new ImageParameters()
                {
                    Width = renderParams.Width,
                    Height = renderParams.Height,
                    Dpi = renderParams.Dpi,
                    Zoom = renderParams.Zoom,
                    ImageType = renderParams.ImageType
                },
                Tsc = new TaskCompletionSource<byte[]>()
            };

            if (renderParams.Width > _webRendererSettings.MaxCefImageWidthPx ||
                renderParams.Height > _webRendererSettings.MaxCefImageHeightPx)
            {
                var widthScale = (double)_webRendererSettings.MaxCefImageWidthPx / renderParams.Width;
                var heightScale = (double)_webRendererSettings.MaxCefImageHeightPx / renderParams.Height;
                var intermediateScale = Math.Min(widthScale, heightScale);

                requestMapParameters.WebRendererImageParameters = new ImageParameters
                {
                    Width = (int)(renderParams.Width * intermediateScale),
                    Height = (int)(renderParams.Height * intermediateScale),
                    Dpi = (int)(renderParams.Dpi * intermediateScale),
                    Zoom = renderParams.Zoom * intermediateScale
                };
            }
            else
            {
                requestMapParameters.WebRendererImageParameters = requestMapParameters.OriginalImageParameters;
            }

            // The renderer is always asked for PNG; any JPEG conversion happens locally after the
            // reply.
            var paramForSense = new StrategyParam
            {
                SenseOnlineDataV2 = new SenseOnlineParamV2
                {
                    AppId = renderParams.AppId,
                    Identity = renderParams.Identity,
                    TypeId = renderParams.Type,
                    ObjectId = renderParams.Id,
                    NavRequestId = _id.ToString("N"),
                    OutputFormat = new OutputFormat { ImageFormat = ReportingWebRenderer.ImageFormat.Png }
                }
            };
            // JsOpts is set only when it has content, so blank options leave the field at its
            // protobuf default.
            if (!string.IsNullOrWhiteSpace(renderParams.JsOpts))
            {
                paramForSense.SenseOnlineDataV2.JsOpts = renderParams.JsOpts;
            }

            // The online path sends width and height multiplied by zoom: 1000x800 at zoom 1.5 is
            // sent as 1500x1200 together with zoom 1.5.
            snapshotRequest = new SnapshotRequest
            {
                WorkerPoolGuid = _onlineWorkerPoolId,
                RequestId = requestMapParameters.Id,

                Width = (int)(requestMapParameters.WebRendererImageParameters.Width * requestMapParameters.WebRendererImageParameters.Zoom),
                Height = (int)(requestMapParameters.WebRendererImageParameters.Height * requestMapParameters.WebRendererImageParameters.Zoom),
                Zoom = requestMapParameters.WebRendererImageParameters.Zoom,
                Dpi = requestMapParameters.WebRendererImageParameters.Dpi,
                TimeoutMsec = _webRendererSettings.RemoteRequestTimeoutMsec,
                TimeoutJsMsec = _webRendererSettings.RemoteRequestJsTimeoutMsec,
                StrategyParam = paramForSense
            };
        }

        private void PrepareSnapshotOfflineRequest(OfflineRenderParams renderParams, out SnapshotRequest snapshotRequest, out RequestMapParameters requestMapParameters)
        {
            // The web renderer expects all image dimensions in width/height, with no Dpi/Zoom
            // factor applied to them. A Dpi/Zoom mismatch makes the browser internally adapt the
            // image size to a higher DPI value, so the zoom is derived from the requested Dpi.
            var zoom = renderParams.Dpi / BrowserStandardResolution;

            
            // The size limit applies to the requested pixels. A scaled request also scales zoom,
            // so the Dpi-to-zoom ratio stays the same.
            requestMapParameters = new RequestMapParameters
            {
                Id = Guid.NewGuid().ToString("N"),
                OriginalImageParameters = new ImageParameters()
                {
                    Width = renderParams.Width,
                    Height = renderParams.Height,
                    Dpi = renderParams.Dpi,
                    Zoom = zoom,
                    ImageType = renderParams.ImageType
                },
                Tsc = new TaskCompletionSource<byte[]>()
            };

            if (renderParams.Width > _webRendererSettings.MaxCefImageWidthPx ||
                renderParams.Height > _webRendererSettings.MaxCefImageHeightPx)
            {
                var widthScale = (double)_webRendererSettings.MaxCefImageWidthPx / renderParams.Width;
                var heightScale = (double)_webRendererSettings.MaxCefImageHeightPx / renderParams.Height;
                var intermediateScale = Math.Min(widthScale, heightScale);

                requestMapParameters.WebRendererImageParameters = new ImageParameters
                {
                    Width = (int)(renderParams.Width * intermediateScale),
                    Height = (int)(renderParams.Height * intermediateScale),
                    Dpi = (int)(renderParams.Dpi * intermediateScale),
                    Zoom = zoom * intermediateScale
                };
            }
            else
            {
                requestMapParameters.WebRendererImageParameters = requestMapParameters.OriginalImageParameters;
            }

            // Produces camelCase JSON such as {"transparentBackground":true,"themeName":"x"} for
            // the page's script options.
            var serializedJsOpts = JsonConvert.SerializeObject(new
                { TransparentBackground = renderParams.TransparentBackground, ThemeName = renderParams.ThemeName },
                new JsonSerializerSettings {ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()});

            var paramForSense = new StrategyParam
            {
                SenseOfflineData = new SenseOfflineParam
                {
                    Data = renderParams.SnapshotData,
                    JsOpts = serializedJsOpts,
                    ImageFormat = ReportingWebRenderer.ImageFormat.Png
                }
            };
            
            // Maps the configured reload type onto the protocol enum; a value without a case stays
            // NoReload.
            var reloadType = BrowserReloadType.NoReload;
            switch (_webRendererSettings.BrowserReloadType)
            {
                case WebRenderBrowserReloadType.NO_RELOAD:
                    reloadType = BrowserReloadType.NoReload;
                    break;
                case WebRenderBrowserReloadType.LOAD:
                    reloadType = BrowserReloadType.Load;
                    break;
                case WebRenderBrowserReloadType.RELOAD:
                    reloadType = BrowserReloadType.Reload;
                    break;
                case WebRenderBrowserReloadType.RELOAD_IGNORE_CACHE:
                    reloadType = BrowserReloadType.ReloadIgnoreCache;
                    break;
            }

            // Unlike the online path, offline width and height are sent unmultiplied, with zoom
            // passed separately.
            snapshotRequest = new SnapshotRequest
            {
                WorkerPoolGuid = _offlineWorkerPoolId,
                RequestId = requestMapParameters.Id,

                Width = requestMapParameters.WebRendererImageParameters.Width,
                Height = requestMapParameters.WebRendererImageParameters.Height,
                Zoom = requestMapParameters.WebRendererImageParameters.Zoom,
                Dpi = requestMapParameters.WebRendererImageParameters.Dpi,
                TimeoutMsec = _webRendererSettings.RemoteRequestTimeoutMsec,
                TimeoutJsMsec = _webRendererSettings.RemoteRequestJsTimeoutMsec,
                StrategyParam = paramForSense,
                BrowserReloadType = reloadType
            };
        }

        /// <summary>
        /// Used when the renderer produced the requested size. PNG and SVG bytes are returned as
        /// received. JPEG is decoded and re-encoded; any other image type falls through to the PNG
        /// default and is re-encoded as PNG. Re-encoded output carries the requested Dpi.
        /// </summary>
        private byte[] ConvertToOutputFormat(RequestMapParameters rmp)
        {
            // Safe to read without blocking because the caller has already waited for this task to
            // complete successfully.
            var byteImage = rmp.Tsc.Task.Result;

            var imageFormat = ImageFormat.Png;
            switch (rmp.OriginalImageParameters.ImageType)
            {
                case ImageType.Png:
                    return byteImage;
                case ImageType.Jpeg:
                    imageFormat = ImageFormat.Jpeg;
                    break;
                case ImageType.Svg:
                    return byteImage;
            }

            var img = Image.FromStream(new MemoryStream(byteImage));
            try
            {
                // bmp is the same object as img here, so the later reference check skips its
                // Dispose and only the finally disposes it, once.
                Bitmap bmp = (Bitmap)img;
                bmp.SetResolution(rmp.OriginalImageParameters.Dpi, rmp.OriginalImageParameters.Dpi);
                
                byte[] itemImage;
                using (var m = new MemoryStream())
                {
                    bmp.Save(m, imageFormat);
                    itemImage = m.ToArray();
                }
                if (bmp != img)
                {
                    bmp.Dispose();
                }
                return itemImage;
            }
            finally
            {
                img.Dispose();
            }
        }

        /// <summary>
        /// Restores the caller's requested pixel size when the request was shrunk for the renderer,
        /// then encodes as PNG or JPEG with the requested Dpi; SVG bytes are returned untouched.
        /// </summary>
        private byte[] RescaleImageLight(RequestMapParameters rmp)
        {
            if (rmp.SameAsOriginal())
            {
                return ConvertToOutputFormat(rmp);
            }
            var byteImage = rmp.Tsc.Task.Result;

            var imageFormat = ImageFormat.Png;
            switch (rmp.OriginalImageParameters.ImageType) {
                case ImageType.Png:
                    imageFormat = ImageFormat.Png;
                    break;
                case ImageType.Jpeg:
                    imageFormat = ImageFormat.Jpeg;
                    break;
                case ImageType.Svg:
                    return byteImage;
            }

            var img = Image.FromStream(new MemoryStream(byteImage));
            try
            {
                Bitmap bmp;
                // Compares against the decoded image rather than the renderer parameters, so a
                // reply that already has the requested size is not redrawn.
                if (rmp.OriginalImageParameters.Width != img.Width || rmp.OriginalImageParameters.Height != img.Height)
                {
                    bmp = new Bitmap(rmp.OriginalImageParameters.Width, rmp.OriginalImageParameters.Height);
                    using (var graph = Graphics.FromImage(bmp))
                    {
                        // SourceCopy writes pixels including alpha instead of blending them onto
                        // the empty bitmap, and the flip wrap mode keeps edge pixels from sampling
                        // transparent area outside the source during bicubic resampling.
                        graph.CompositingMode = CompositingMode.SourceCopy;
                        graph.CompositingQuality = CompositingQuality.HighQuality;
                        graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                        graph.SmoothingMode = SmoothingMode.HighQuality;
                        graph.PixelOffsetMode = PixelOffsetMode.HighQuality;

                        using (var wrapMode = new ImageAttributes())
                        {
                            wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                            graph.DrawImage(img, new Rectangle(0, 0, rmp.OriginalImageParameters.Width, rmp.OriginalImageParameters.Height),
                                0, 0, img.Width, img.Height, GraphicsUnit.Pixel, wrapMode);
                        }
                    }
                }
                else
                {
                    bmp = (Bitmap)img;
                }

                // Only the resolution metadata changes; for example, a 300 Dpi request yields a
                // file tagged 300 Dpi at the pixel size already set.
                bmp.SetResolution(rmp.OriginalImageParameters.Dpi, rmp.OriginalImageParameters.Dpi);

                byte[] itemImage;

                using (var m = new MemoryStream())
                {
                    bmp.Save(m, imageFormat);
                    itemImage = m.ToArray();
                }
                // Disposes only the newly drawn bitmap here; the decoded image is disposed in
                // finally on every path, including exceptions.
                if (bmp != img)
                {
                    bmp.Dispose();
                }
                return itemImage;
            }
            finally
            {
                img.Dispose();
            }
        }
        
        /// <summary>
        /// Blocking call that waits for the renderer to become ready, bounded by
        /// GrpcCallTimeoutSecs from the start time; a failed call or a null id throws out to
        /// CreateGrpcChannel.
        /// </summary>
        private void CreateOfflineWorkerPool()
        {
            _logger.Info("creating offline worker pool...");

            var start = DateTime.UtcNow;
            var response = _client.CreateWorkerPool(CreateWorkerPoolRequest(), new CallOptions().WithWaitForReady(true).WithDeadline(start.AddSeconds(_webRendererSettings.GrpcCallTimeoutSecs)));
            _offlineWorkerPoolId = response.WorkerPoolGuid;

            if (_offlineWorkerPoolId == null)
            {
                throw new InvalidOperationException("Cannot start a new offline worker pool. Response returned a null identifier.");
            }

            _logger.Info($"created offline worker pool with id: {_offlineWorkerPoolId} after {(DateTime.UtcNow - start).TotalMilliseconds} msecs");
        }

        /// <summary>
        /// Builds the live page URL from ServerHost plus fixed and configured query parameters and
        /// creates the online pool with a 60 second sliding timeout. The offline pool uses one
        /// hour.
        /// </summary>
        private void CreateOnlineWorkerPool()
        {
            _logger.Info("creating online worker pool...");
            var start = DateTime.UtcNow;

            var uriBuilder = new UriBuilder(new Uri(ProxyUrl()));
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);
            query["callback"] = "qlikprinting";
            query["opt"] = "noanimate";

            // Server mode points the page's WebSocket at the configured host and port, each with a
            // fallback when unset, and marks it secure; otherwise the connection is marked
            // insecure.
            if (_isServer) {
                query["wshost"] = string.IsNullOrEmpty(_webRendererSettings.WsHost)
                    ? "localhost"
                    : _webRendererSettings.WsHost;
                query["wsport"] = _webRendererSettings.WsPort > 0
                    ? _webRendererSettings.WsPort.ToString(CultureInfo.InvariantCulture)
                    : "2730";
                query["wssecure"] = "1";
            }
            else
            {
                query["wssecure"] = "0";
            }

            // Pairs from the configured mashup query string are applied last, so they override any
            // parameter set above with the same key.
            if (!string.IsNullOrEmpty(_webRendererSettings.MashupQueryString))
            {
                var mashupQuery = HttpUtility.ParseQueryString(_webRendererSettings.MashupQueryString);
                foreach (var key in mashupQuery.Keys)
                {
                    query[(string)key] = mashupQuery[(string)key];
                }
            }

            uriBuilder.Query = query.ToString();

            int strategyVersion;
            // A missing or non-numeric feature flag gives strategy version 1.
            if (!int.TryParse(_featureFlags["strategy_"], out strategyVersion))
            {
                strategyVersion = 1;
            }

            var senseType = WorkerPoolStrategySense.Types.Type.OnlineV2;

            // The page path is appended to ServerHost's path while the query built above is kept.
            var uri = ComposeUriPaths(uriBuilder.Uri.AbsoluteUri, "/resources/printing-live.html");
            
            var routing = buildRouting(_webRendererSettings.Routing);
            
            var request = new CreateWorkerPoolRequest
            {
                Url = uri.AbsoluteUri,
                SlidingTimeoutSec = 60,
                Strategy = new WorkerPoolStrategy
                {
                    Sense = new WorkerPoolStrategySense
                    {
                        SenseVersion = "2.4",
                        Type = senseType
                    }
                },
                MinWorkerNumber = _webRendererSettings.MinWorkerNumber,
                MaxWorkerNumber = _webRendererSettings.MaxWorkerNumber,
                MaxPendingRequest = _webRendererSettings.MaxPendingRequest,
                StrategyVersion = strategyVersion,
                ShutdownMode = ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand,
                ResourceRouting = routing
            };

            var response = _client.CreateWorkerPool(request, new CallOptions().WithWaitForReady(true).WithDeadline(DateTime.UtcNow.AddSeconds(_webRendererSettings.GrpcCallTimeoutSecs)));
            _onlineWorkerPoolId = response.WorkerPoolGuid;

            if (_onlineWorkerPoolId == null)
            {
                throw new InvalidOperationException("Cannot start a new online worker pool. Response returned a null identifier.");
            }
            _logger.Info($"created online worker pool with id: {_onlineWorkerPoolId} after {(DateTime.UtcNow - start).TotalMilliseconds} msecs");
        }

        /// <summary>
        /// Returns false once the channel has been shut down for good; otherwise it closes and
        /// rebuilds under the lock, so concurrent writers wait for the new stream. Exceptions from
        /// rebuilding propagate to the caller.
        /// </summary>
        private bool RestartGrpc()
        {
            lock (_requestStreamLock)
            {
                if (_grpcShutDown)
                {
                    return false;
                }

                _logger.Info($"Restarting GRPC channel. Closing channel..");
                // Closing with handleWorkerPoolShutdown true shuts down the offline pool and
                // drains the reader before the stream is disposed; pending requests are cancelled.
                CloseGrpc(true, false);
                _logger.Info($"GRPC channel closed, creating new channel...");
                CreateGrpcChannel();
                _logger.Info($"...GRPC restart completed");
                return true;
            }
        }

        /// <summary>
        /// The order matters: renderer process, offline pool, online pool, then the stream. The
        /// reader starts last, outside the lock, because it reads _stream and would fail if the
        /// field were still null.
        /// </summary>
        private void CreateGrpcChannel()
        {
            lock (_requestStreamLock)
            {
                if (_webRendererSettings.SkipProcessStart == false)
                {
                    _logger.Info("WebRenderer started... " + _driverManager.StartRenderProcess());
                }
                else
                {
                    _logger.Info("Skipping WebRenderer process start");
                }

                CreateOfflineWorkerPool();
                CreateOnlineWorkerPool();

                _logger.Info("connecting to SnapshotChat stream...");
                _stream = _client.SnapshotChat();
                _logger.Info("connected to SnapshotChat stream");
            }

            StartProcessingResponses();
        }

        /// <summary>
        /// Request for the offline snapshot pool. wssecure is always 1 here, and v2=1 is set after
        /// the configured pairs so configuration cannot override it.
        /// </summary>
        private CreateWorkerPoolRequest CreateWorkerPoolRequest()
        {
            var uriBuilder = new UriBuilder(ProxyUrl());
            var query = HttpUtility.ParseQueryString(uriBuilder.Query);
            query["callback"] = "qlikprinting";
            query["opt"] = "noanimate";
            query["wssecure"] = "1";

            if (!string.IsNullOrEmpty(_webRendererSettings.MashupQueryString))
            {
                var mashupQuery = HttpUtility.ParseQueryString(_webRendererSettings.MashupQueryString);
                foreach (var key in mashupQuery.Keys)
                {
                    query[(string)key] = mashupQuery[(string)key];
                }
            }

            query["v2"] = "1";
            uriBuilder.Query = query.ToString();

            var uri = ComposeUriPaths(uriBuilder.Uri.AbsoluteUri, "/resources/printing-snapshot.html");

            int strategyVersion;
            if (!int.TryParse(_featureFlags["strategy_"], out strategyVersion))
            {
                strategyVersion = 1;
            }

            var routing = buildRouting(_webRendererSettings.Routing);
            
            return new CreateWorkerPoolRequest
            {
                Url = uri.AbsoluteUri,
                SlidingTimeoutSec = 60 * 60,
                Strategy = new WorkerPoolStrategy
                {
                    Sense = new WorkerPoolStrategySense
                    {
                        SenseVersion = "",
                        Type = WorkerPoolStrategySense.Types.Type.Offline
                    }
                },
                MinWorkerNumber = _webRendererSettings.MinWorkerNumber,
                MaxWorkerNumber = _webRendererSettings.MaxWorkerNumber,
                MaxPendingRequest = _webRendererSettings.MaxPendingRequest,
                StrategyVersion = strategyVersion,
                ShutdownMode = ReportingWebRenderer.CreateWorkerPoolRequest.Types.ShutdownMode.OnDemand,
                ResourceRouting = routing
            };
        }

        /// <summary>
        /// Converts configured routing into the protocol form. Only gRPC-scheme targets are added,
        /// keyed by lower-cased name, and a later target with the same name replaces an earlier
        /// one. Routes refer to targets by that same lower-cased name.
        /// </summary>
        private ResourceRouting buildRouting(PrintingRouting configRouting)
        {
            var routing = new ResourceRouting();

            foreach (var target in configRouting.Targets)
            {
                var uriBuilder = new UriBuilder(target.Address);

                switch (target.Scheme)
                {
                    case PrintingRoutingTargetScheme.Grpc:
                        routing.ResourceTargetsById[target.Name.ToLowerInvariant()] =
                            new ResourceTarget {GrpcTarget = new GrpcTarget {Address = uriBuilder.ToString()}};
                        break;
                }
            }

            foreach (var route in configRouting.ResourceRoutes)
            {
                var rrRoute = new ResourceRoute();
                rrRoute.Prefixes.AddRange(route.Prefixes);
                // Generated protobuf string setters reject null, so a missing content type is sent
                // as an empty string.
                rrRoute.DefaultContentType = route.DefaultContentType == null ? String.Empty : route.DefaultContentType;
                switch (route.ResourceOrigin)
                {
                    case PrintingRoutingResourceOrigin.FileSystem:
                        var path = route.Path;
                        // Relative file-system paths are resolved against the process's current
                        // directory when the routing is built.
                        if (!Path.IsPathRooted(path))
                        {
                            path = Path.GetFullPath(path);
                        }
                        rrRoute.Provider = new ResourceProvider {FilesystemResource = new FileSystemResource {Path = path}};
                        break;

                    case PrintingRoutingResourceOrigin.GrpcTarget:
                        switch (route.Target.Scheme)
                        {
                            case PrintingRoutingTargetScheme.Grpc:
                            rrRoute.Provider = new ResourceProvider
                            {
                                GrpcResource = new GrpcResource
                                {
                                    ResourceType = route.ResourceType,
                                    TargetId = route.Target.Name.ToLowerInvariant()
                                }
                            };
                            break;
                        }

                        break;
                }

                // A rewrite mode without a case leaves the route at the protocol default.
                switch (route.RewriteMode)
                {
                    case PrintingRoutingRewriteMode.EXCLUDE_BEFORE_INCLUDE_MATCH:
                        rrRoute.RewriteMode = ResourceRoute.Types.RewriteMode.ExcludeBeforeIncludeMatch;
                        break;

                    case PrintingRoutingRewriteMode.EXCLUDE_BEFORE_EXCLUDE_MATCH:
                        rrRoute.RewriteMode = ResourceRoute.Types.RewriteMode.ExcludeBeforeExcludeMatch;
                        break;
                }

                routing.Routes.Add(rrRoute);
            }
            return routing;
        }

        /// <summary>
        /// Runs one reader per stream. Each reply completes the matching Tsc with bytes or an
        /// exception, then removes the entry and proxy registrations. A normal end of stream just
        /// exits; a fault triggers a partial close.
        /// </summary>
        private void StartProcessingResponses() {
            _logger.Debug("StartProcessingResponses... ");
            _responseReaderTask = Task.Run(async delegate
            {
                while (await _stream.ResponseStream.MoveNext())
                {
                    var response = _stream.ResponseStream.Current;
                    RequestMapParameters requestMapParameters;
                    // Replies for ids already removed, whether by timeout or cleanup, are dropped
                    // without error.
                    if (!_map.TryGetValue(response.RequestId, out requestMapParameters))
                    {
                        _logger.Debug($"grpc request id {response.RequestId} has been removed already (cancellation or timeout)");
                        continue;
                    }
                    
                    if (response.OperationResult != OperationResult.SuccessResult)
                    {
                        // A page-load timeout becomes MashupLoadException, which makes the render
                        // methods restart the channel; other remote errors use a plain Exception
                        // with the renderer's message.
                        requestMapParameters.Tsc.SetException((response.OperationResult == OperationResult.ErrorLoadurlTimeoutResult) ? 
                            new MashupLoadException($"request with id {response.RequestId} failed with remote error {response.OperationResult}, mashup load failure")
                                :new Exception($"request with id {response.RequestId} failed with remote error {response.OperationResult}, {response.ErrorMessage}"));
                    }
                    else if (response.Content.ParamCase != Content.ParamOneofCase.Image)
                    {
                        requestMapParameters.Tsc.SetException(new Exception(
                            $"request with id {response.RequestId} failed because the response content has an unsupported format: {response.Content.ParamCase}"));
                    }
                    else
                    {
                        var image = response.Content.Image.Data.ToByteArray();
                        requestMapParameters.Tsc.SetResult(image);
                    }
                    // The render method's finally removes the same entry again, so both removals
                    // must tolerate a missing key.
                    _map.TryRemove(response.RequestId, out requestMapParameters);
                    foreach (var grpcProxyServer in _grpcProxyServers) {
                        grpcProxyServer.GrpcResourceProxy.UnregisterRequest(response.RequestId);
                    }
                }

                _logger.Debug("grpc response stream closed");
            });

            // Runs only when the reader faults. CloseGrpc(false, false) disposes the stream,
            // clears the offline pool id and cancels pending requests without shutting pools down
            // or blocking restarts. The next offline render therefore restarts, and an online
            // render reaches WriteIntoChannel, whose failed write goes through the restart retry.
            _responseReaderTask.ContinueWith(t =>
            {
                if (t.Exception != null)
                {
                    var rpc = t.Exception.InnerException as RpcException;
                    _logger.Error(rpc != null
                        ? $"RPC failed in grpc response stream, running clean-up: {rpc.Message}"
                        : $"grpc response stream closed unexpectedly, running clean-up: {t.Exception.Message}");
                }
                CloseGrpc(false, false);
            }, TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// handleWorkerPoolShutdown asks the renderer to stop the offline pool and drains the
        /// stream gracefully; shutDown makes this the final close. Only the offline pool is shut
        /// down here. The pool id is cleared even without that call, and a failed
        /// ShutdownWorkerPool call is only logged.
        /// </summary>
        private void CloseGrpc(bool handleWorkerPoolShutdown, bool shutDown)
        {
            lock (_requestStreamLock)
            {
                if (_grpcShutDown)
                {
                    return;
                }

                _grpcShutDown = shutDown;

                if (_offlineWorkerPoolId != null)
                {
                    try
                    {
                        if (handleWorkerPoolShutdown)
                        {
                            _client.ShutdownWorkerPool(new ShutdownWorkerPoolRequest
                            {
                                TimeoutSec = _webRendererSettings.RemoteRequestTimeoutMsec / 1000,
                                WaitForPendingRequest = false,
                                WorkerPoolGuid = _offlineWorkerPoolId
                            });
                        }
                        _offlineWorkerPoolId = null;
                    }
                    catch (Exception e)
                    {
                        _logger.Error("ShutdownWorkerPool failed: " + e.Message);
                    }
                }

                if (_stream != null)
                {
                    if (handleWorkerPoolShutdown)
                    {
                        // Completing the request side lets the renderer end the reply stream, so
                        // the reader can finish before disposal. Both waits are capped at the
                        // request timeout.
                        _stream.RequestStream.CompleteAsync().Wait(_webRendererSettings.RemoteRequestTimeoutMsec);
                        _responseReaderTask.Wait(_webRendererSettings.RemoteRequestTimeoutMsec);
                    }

                    _stream.Dispose();
                    _stream = null;
                }
                // Runs on every close path, so any thread still waiting sees a cancelled task and
                // reports a cancellation error.
                CleanMap();
            }
        }

        private void CleanMap()
        {
            foreach (var requestMapParameters in _map.Values)
            {
                // TrySetCanceled leaves tasks the reader already completed unchanged.
                requestMapParameters.Tsc.TrySetCanceled();
            }

            _map.Clear();
        }

        /// <summary>
        /// Copies a cookie into the protocol form with times converted to UTC. LastAccess reuses
        /// the creation time, DayOfWeek is numbered from Sunday as 0, and ThereIsExpires takes
        /// Cookie.Expired.
        /// </summary>
        private Cookie ConvertCookie(System.Net.Cookie cookie)
        {
            var creation = cookie.TimeStamp.ToUniversalTime();
            var expires = cookie.Expires.ToUniversalTime();
            return new Cookie
            {
                Name = cookie.Name,
                Path = cookie.Path,
                Secure = cookie.Secure,
                Value = cookie.Value,
                Domain = cookie.Domain,
                ThereIsExpires = cookie.Expired,
                Httponly = cookie.HttpOnly,
                Creation = new Timestamp
                {
                    Year = creation.Year,
                    Month = creation.Month,
                    DayOfWeek = (int)creation.DayOfWeek,
                    DayOfMonth = creation.Day,
                    Hour = creation.Hour,
                    Minute = creation.Minute,
                    Second = creation.Second,
                    Millisecond = creation.Millisecond
                },
                Expires = new Timestamp
                {
                    Year = expires.Year,
                    Month = expires.Month,
                    DayOfWeek = (int)expires.DayOfWeek,
                    DayOfMonth = expires.Day,
                    Hour = expires.Hour,
                    Minute = expires.Minute,
                    Second = expires.Second,
                    Millisecond = expires.Millisecond
                },
                LastAccess = new Timestamp
                {
                    Year = creation.Year,
                    Month = creation.Month,
                    DayOfWeek = (int)creation.DayOfWeek,
                    DayOfMonth = creation.Day,
                    Hour = creation.Hour,
                    Minute = creation.Minute,
                    Second = creation.Second,
                    Millisecond = creation.Millisecond
                }
            };
        }

        /// <summary>
        /// The caller's identity is passed as the session key. The app stays registered with the
        /// WebSocket proxy until UnregisterApp runs, which RenderOnline schedules 500 ms after
        /// finishing.
        /// </summary>
        private SenseAppInfo RegisterApp(string appId, Uri engineUri, string sessionKey, string userDirectory, string userId)
        {
            var info = new SenseAppInfo(_qsLogManager, appId, engineUri, sessionKey, userDirectory, userId, _clientCertificates);
            _webSocketProxy.RegisterSenseApp(info);

            return info;
        }

        private void UnregisterApp(SenseAppInfo info)
        {
            _webSocketProxy.UnregisterSenseApp(info);
        }
    }
}
