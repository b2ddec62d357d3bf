/*
 * Holds the objects and settings that link the export storage to the web renderer. RepositoryProxy
 * and CallContextProxy derive from MarshalByRefObject, so callers across an application domain
 * boundary get a reference rather than a copy, and each proxy call runs on the side that owns the
 * export storage. WebRendererSettings carries the renderer launch, gRPC, proxy and worker options.
 * Its free-form Options string is split into key-value pairs once, on the first GetOptions call.
 */
using System;
using System.IO;
using System.IO.Compression;

using Grpc.Core;

using ImageMagick;

using Newtonsoft.Json;

using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Mashup.ResourceProxy;
using Garvovex.Printing.Sense.Repository;
using Garvovex.Printing.Sense.Routing;
using SelneTro.Client;
using SelneTro.Common;
using SelneTro.Logging;
using Garvovex.Printing.Sense.Logging;

using ReportingWebRenderer;

using SelneTro.Common.Communication.REST.Server;
using System.Collections.Specialized;
using Garvovex.Printing.Sense.Mashup.WebSocketProxy;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using SelneTro.JsonRpc;

namespace Garvovex.Printing.Sense.Mashup
{
    /// <summary>
    /// Forwards download and ping calls unchanged to the export storage it was built with, adding
    /// no caching or error handling of its own.
    /// </summary>
    public class RepositoryProxy : MarshalByRefObject
    {
        private readonly IExportStorage _exportStorage;

        public RepositoryProxy(IExportStorage exportStorage)
        {
            _exportStorage = exportStorage;
        }

        /// <summary>
        /// Unwraps the call context from its proxy so the storage receives the ICallContext itself.
        /// </summary>
        public Stream DownloadStream(CallContextProxy callContextProxy, string resourceUrl, int timeoutMsec)
        {
            return _exportStorage.GetResource(callContextProxy.CallContext, resourceUrl, timeoutMsec);
        }

        public Stream DownloadStreamFromBroker( string resourceUrl, int timeoutMsec)
        {
            return _exportStorage.GetBrokerResource(resourceUrl, timeoutMsec);
        }

        public string Ping()
        {
            return _exportStorage.Ping();
        }
    }

    /// <summary>
    /// Wraps an ICallContext so it can be handed through remoting by reference.
    /// </summary>
    public class CallContextProxy : MarshalByRefObject
    {
        public CallContextProxy(ICallContext callContext)
        {
            CallContext = callContext;
        }

        public ICallContext CallContext { get; }
    }

    public class WebRendererSettings
    {
        public string ExePath;
        public string ExeArgs;
        public bool SkipProcessStart;
        public string Options;
        public string WsPath;
        /// <summary>
        /// Set by GetOptions after the first parse, so later changes to Options are not seen.
        /// </summary>
        private bool _optionsParsed;
        private NameValueCollection _parsedOptions;
        public int GrpcCallTimeoutSecs = 30;
        public bool ProxyAutoDetect;
        public bool NoProxyServer;
        public string ProxyServer;
        internal bool GrpcPortScan;
        public int MaxCefImageHeightPx;
        public int MaxCefImageWidthPx;
        public int RemoteRequestJsTimeoutMsec;
        public int SnapshotEqualityThreshold;
        public int SnapshotMaxCount;
        public int RemoteRequestTimeoutMsec;
        public string MashupQueryString;
        public int MaxPendingRequest;
        public uint MaxWorkerNumber;
        public uint MinWorkerNumber;
        public PrintingRouting Routing;
        public const int GrpcMaxMessageLength = 104857600;
        public int GrpcMaxReceiveMessageLength;
        public int GrpcMaxSendMessageLength;
        public string WsHost;
        public int WsPort;
        internal bool useOfflineMashup;
        public WebRenderBrowserReloadType BrowserReloadType;

        /// <summary>
        /// Parses Options as semicolon-separated key=value pairs and caches the result; for example
        /// "x=1;y=2" gives x=1 and y=2, and a null or empty Options gives an empty collection.
        /// </summary>
        public NameValueCollection GetOptions()
        {
            if (_optionsParsed)
            {
                return _parsedOptions;
            }

            _parsedOptions = new NameValueCollection();
            if (!string.IsNullOrEmpty(Options))
            {
                foreach (var pair in Options.Trim().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Empty pieces are dropped, so "a=" and "=b" yield one element and are
                    // skipped, while "a=b=c" keeps only a=b. Keys are not trimmed, so in "a=1;
                    // b=2" the space stays part of the second key.
                    var keyValPair = pair.Split(new[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (keyValPair.Length > 1)
                    {
                        _parsedOptions.Add(keyValPair[0], keyValPair[1]);
                    }
                }
            }

            _optionsParsed = true;
            return _parsedOptions;
        }
    }
}
