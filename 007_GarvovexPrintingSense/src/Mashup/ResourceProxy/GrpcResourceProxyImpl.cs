/*
 * gRPC service that serves resource downloads for registered requests. A request id maps to a
 * mashup server id and a call context, and the server id maps to an export storage; GetResource
 * walks both maps before fetching from the repository or the broker through that storage. A missed
 * lookup produces a NotFound reply, while an unknown resource type or a download exception
 * produces a generic error reply carrying the message. Registration and removal use concurrent
 * dictionaries, so they can run alongside GetResource calls.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Google.Protobuf;
using Grpc.Core;
using Garvovex.Printing.Sense.Repository;
using SelneTro.Common.Communication.REST.Server;
using SelneTro.ExtendedFramework.Comparers;
using SelneTro.Logging;

namespace Garvovex.Printing.Sense.Mashup.ResourceProxy
{
    public class GrpcResourceProxyImpl : RwrResourceProxy.ResourceProxy.ResourceProxyBase
    {
        private readonly IQSLog _logger;
        /// <summary>
        /// Keys are Guids in N format (32 hex digits, no dashes) and are compared regardless of
        /// case, so an upper-case id still matches.
        /// </summary>
        private readonly ConcurrentDictionary<string, IExportStorage> _registeredMashupServers = new ConcurrentDictionary<string, IExportStorage>(CaseInsensitiveStringEqualityComparer.Instance);
        /// <summary>
        /// Each value pairs the mashup server key with the call context used for repository
        /// downloads.
        /// </summary>
        private readonly ConcurrentDictionary<string, Tuple<string, ICallContext>> _registeredRequests = new ConcurrentDictionary<string, Tuple<string, ICallContext>>(CaseInsensitiveStringEqualityComparer.Instance);
        /// <summary>
        /// Timeout in milliseconds, 20 seconds, passed to each storage download.
        /// </summary>
        public const int DownloadTimeoutMsec = 20000;
        public GrpcResourceProxyImpl(IQSLogManager qsLogManager)
        {
            _logger = qsLogManager.GetLogger(Facility.Mashup, GetType());
        }
        public override Task<RwrResourceProxy.ResourceReply> GetResource(RwrResourceProxy.ResourceRequest request, ServerCallContext context)
        {
            if (!_registeredRequests.TryGetValue(request.RequestId, out Tuple<string,ICallContext> kvp))
            {
                _logger.Error($"Missing request ID {request.RequestId} in resource proxy, returning NotFound");
                return Task.FromResult<RwrResourceProxy.ResourceReply>(new RwrResourceProxy.ResourceReply()
                {
                    Data = ByteString.Empty,
                    OperationResult = RwrResourceProxy.OperationResult.ResourceNotfoundResult
                });
            }

            // RegisterRequest does not check the server map, so a request can name a server id
            // that is not registered.
            if (!_registeredMashupServers.TryGetValue(kvp.Item1, out IExportStorage store))
            {
                _logger.Error($"Missing mashup server for ID {kvp.Item1} in resource proxy, returning NotFound");
                return Task.FromResult<RwrResourceProxy.ResourceReply>(new RwrResourceProxy.ResourceReply()
                {
                    Data = ByteString.Empty,
                    OperationResult = RwrResourceProxy.OperationResult.ResourceNotfoundResult
                });
            }

            try
            {
                Stream responseStream = null;
                // The type match ignores case, so Repository and REPOSITORY both take this path;
                // only repository downloads pass the registered call context.
                if (request.ResourceType.ToLowerInvariant() == "repository")
                {
                    responseStream = DownloadStreamFromRepository(store, request.ResourceAddress, kvp.Item2);
                } else if (request.ResourceType.ToLowerInvariant() == "broker")
                {
                    responseStream = DownloadStreamFromBroker(store, request.ResourceAddress);
                }
                else
                {
                    _logger.Error($"Missing resource type {request.ResourceType} in resource proxy, returning error");
                    return Task.FromResult<RwrResourceProxy.ResourceReply>(new RwrResourceProxy.ResourceReply()
                    {
                        Data = ByteString.Empty,
                        OperationResult = RwrResourceProxy.OperationResult.GenericErrorResult,
                        ErrorMessage = $"Missing resource type {request.ResourceType}"
                    });
                }

                if (responseStream != null)
                {
                    // Rewinding makes ByteString.FromStream read from the start, even if the
                    // storage left the position at the end.
                    responseStream.Seek(0, SeekOrigin.Begin);
                }
                // The whole resource is copied into the reply's ByteString in memory.
                return Task.FromResult<RwrResourceProxy.ResourceReply>(new RwrResourceProxy.ResourceReply()
                {
                    Data = ByteString.FromStream(responseStream),
                    OperationResult = RwrResourceProxy.OperationResult.SuccessResult
                });
            }
            catch (Exception ex)
            {
                _logger.Error($"request ID {request.RequestId}, error downloading resource from address {request.ResourceAddress} with type {request.ResourceType}: {ex}");
                return Task.FromResult<RwrResourceProxy.ResourceReply>(new RwrResourceProxy.ResourceReply()
                {
                    Data = ByteString.Empty,
                    OperationResult = RwrResourceProxy.OperationResult.GenericErrorResult,
                    ErrorMessage = ex.Message
                });
            }
        }
        /// <summary>
        /// Also drops every request still pointing at this server, so later GetResource calls for
        /// those requests report a missing request instead of a missing server.
        /// </summary>
        public void UnregisterMashupServer(Guid id)
        {
            var strid = id.ToString("N");
            // ToArray takes a snapshot of the matching keys before any removal, so nothing is
            // removed while the query is still enumerating the dictionary.
            foreach (var key in _registeredRequests.Where(kvp => kvp.Value.Item1 == strid).Select(i => i.Key).ToArray())
            {
                _registeredRequests.TryRemove(key, out _);
            }
            _registeredMashupServers.TryRemove(strid, out _);
        }
        public void RegisterMashupServer(Guid id, IExportStorage exportStorage)
        {
            // TryAdd keeps the first registration, so registering the same id again leaves the
            // original storage in place.
            _registeredMashupServers.TryAdd(id.ToString("N"), exportStorage);
        }
        public void UnregisterRequest(string id)
        {
            _registeredRequests.TryRemove(id, out _);
        }
        public void RegisterRequest(string requestId, Guid mashupId, ICallContext callContextProxy)
        {
            // As with servers, a repeated request id keeps its first server and call context.
            _registeredRequests.TryAdd(requestId, new Tuple<string,ICallContext>(mashupId.ToString("N"), callContextProxy));
        }
        /// <summary>
        /// Both download paths go through here, so each gets the same timeout and a debug log of
        /// its byte size. Reading Length needs a stream that supports it; otherwise the exception
        /// becomes an error reply in GetResource.
        /// </summary>
        private Stream DownloadResource(string resourceUrl, Func<string, int, Stream> downloader)
        {
            var downloadedStream = downloader(resourceUrl, DownloadTimeoutMsec);
            _logger.Debug($"downloaded resource from {resourceUrl}, byte size: {downloadedStream.Length}");
            return downloadedStream;
        }
        Stream DownloadStreamFromRepository(IExportStorage store, string resourceUrl, ICallContext callContext)
        {
            return DownloadResource(resourceUrl, (u, timeoutMsec) => store.GetResource(callContext, u, timeoutMsec));
        }
        Stream DownloadStreamFromBroker(IExportStorage store, string resourceUrl)
        {
            return DownloadResource(resourceUrl, store.GetBrokerResource);
        }
    }
}
