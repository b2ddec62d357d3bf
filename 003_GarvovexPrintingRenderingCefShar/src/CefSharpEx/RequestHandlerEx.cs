/*
 * Decides how browser requests are served. Navigation and tab-open requests return false, and
 * certificate, auth, client-certificate and quota callbacks are disposed without being continued.
 * For each resource request it tries, in order, an exact handler keyed by URL without query, then
 * a registered URL-to-folder mapping served from disk, then the first registered URL-prefix lambda
 * that yields a stream, and otherwise returns null. Registration goes through the explicit
 * IRequestHandlerEx methods, and handlers built for files found on disk are cached in the same
 * table as registered handlers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CefSharp;
using CefSharp.Handler;
using ILog = log4net.ILog;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    public class RequestHandlerEx : RequestHandler, IRequestHandlerEx
    {
        /// <summary>
        /// Exact handlers keyed by scheme, host, port and path with no query or fragment, compared
        /// case-insensitively. Holds both registered handlers and cached file handlers.
        /// </summary>
        private readonly Dictionary<string, IResourceRequestHandler> _handlers = new Dictionary<string, IResourceRequestHandler>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Maps a normalized URL prefix to a local folder path or file URI. Keys compare
        /// case-sensitively, unlike the other two tables.
        /// </summary>
        private readonly Dictionary<string, string> _paths = new Dictionary<string, string>();
        /// <summary>
        /// URL prefixes, matched against the full request URL including its query, mapped to
        /// functions that produce a response stream.
        /// </summary>
        private readonly Dictionary<string, Func<string, Stream>> _lambdas = new Dictionary<string, Func<string, Stream>>(StringComparer.InvariantCultureIgnoreCase);
        private readonly ICefSharpLoggerFactory _logFactory;
        private readonly RequestCounter _requestCounter;
        private readonly ILog _streamResourceHandlerLog;
        /// <summary>
        /// One empty stream reused for every response to a file that is not on disk.
        /// </summary>
        private readonly MemoryStream _emptyResponse = new MemoryStream();

        public RequestHandlerEx(ICefSharpLoggerFactory logFactory, RequestCounter requestCounter)
        {
            _logFactory = logFactory;
            _requestCounter = requestCounter;
            _streamResourceHandlerLog = logFactory.GetLog(typeof(StreamResourceHandler));
        }

        protected override bool OnBeforeBrowse(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool userGesture, bool isRedirect)
        {
            return false;
        }

        protected override bool OnOpenUrlFromTab(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, string targetUrl, WindowOpenDisposition targetDisposition, bool userGesture)
        {
            return false;
        }

        /// <summary>
        /// The callback is disposed without being continued, and the IsDisposed check keeps it from
        /// being disposed twice.
        /// </summary>
        protected override bool OnCertificateError(IWebBrowser chromiumWebBrowser, IBrowser browser, CefErrorCode errorCode, string requestUrl, ISslInfo sslInfo, IRequestCallback callback)
        {
            if (!callback.IsDisposed)
                callback.Dispose();

            return false;
        }

        protected override void OnPluginCrashed(IWebBrowser chromiumWebBrowser, IBrowser browser, string pluginPath)
        {
            return;
        }

        protected override bool GetAuthCredentials(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, bool isProxy, string host, int port, string realm, string scheme, IAuthCallback callback)
        {
            callback.Dispose();
            return false;
        }

        protected override bool OnSelectClientCertificate(IWebBrowser chromiumWebBrowser, IBrowser browser, bool isProxy, string host, int port, X509Certificate2Collection certificates, ISelectClientCertificateCallback callback)
        {
            callback.Dispose();
            return false;
        }

        protected override void OnRenderProcessTerminated(IWebBrowser chromiumWebBrowser, IBrowser browser, CefTerminationStatus status)
        {
        }

        /// <summary>
        /// The using block disposes the callback without granting the quota, and false is returned
        /// whether or not it was already disposed.
        /// </summary>
        protected override bool OnQuotaRequest(IWebBrowser chromiumWebBrowser, IBrowser browser, string originUrl, long newSize, IRequestCallback callback)
        {
            var handled = false;
            if (!callback.IsDisposed)
            {
                using (callback)
                {
                    // Reject the request as we don't want to enlarge it
                }
            }

            return handled;
        }

        protected override IResourceRequestHandler GetResourceRequestHandler(IWebBrowser chromiumWebBrowser, IBrowser browser, IFrame frame, IRequest request, bool isNavigation, bool isDownload, string requestInitiator, ref bool disableDefaultHandling)
        {
            var key = new Uri(request.Url).GetLeftPart(UriPartial.Path);

            if (_handlers.TryGetValue(key, out var tmpHandler))
                return tmpHandler;

            // When several base paths match, dictionary enumeration order decides which one wins.
            foreach (var basePath in _paths.Keys)
            {
                if (key.StartsWith(basePath))
                {
                    // If a request is on the form path + request+query, always use the resulting path even if the
                    // path happens to be relative to some other root as localhost is a different origin.

                    var resName = key.Substring(basePath.Length);
                    var resUri = new Uri(new Uri(_paths[basePath]),resName);
                    var resPath = resUri.LocalPath;

                    if (File.Exists(resPath))
                    {
                        var ext = Path.GetExtension(resPath);
                        var mime = ResourceHandler.GetMimeType(ext);
                        var handler = new SimpleResourceRequestHandler(ResourceHandler.FromFilePath(resPath, mime), _logFactory, _requestCounter);
                        // Caching under the exact key lets later requests for this URL return from
                        // the first lookup without touching the disk.
                        _handlers[key] = handler;
                        return handler;
                    }
                    else
                    {
                        // This handler is not cached, so each later request for the URL checks the
                        // disk again.
                        _streamResourceHandlerLog.Error($"no file found for resource {resPath}, returning empty stream");
                        return new SimpleResourceRequestHandler(ResourceHandler.FromStream(_emptyResponse, @"text/html"), _logFactory, _requestCounter);
                    }
                }
            }

            // Takes the first matching prefix in dictionary order. The match uses the full URL
            // with its query, ignoring case.
            var func = _lambdas.Where(urlPrefix => request.Url.StartsWith(urlPrefix.Key, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.Value)
                .FirstOrDefault();
            if (func != null)
            {
                return new SimpleResourceRequestHandler(new StreamResourceHandler(func, _streamResourceHandlerLog), _logFactory, _requestCounter);
            }
            // Returning null leaves the request to CefSharp's default handling.
            return null;
        }

        void IRequestHandlerEx.RegisterPath(string url, string path)
        {
            var uri = new Uri(url);
            var key = uri.GetLeftPart(UriPartial.Path);
            // Uses the same normalization as the lookup, so registering the same URL again
            // replaces its folder.
            _paths[key] = path;
        }

        void IRequestHandlerEx.RegisterLambda(string urlPrefix, Func<string, Stream> lambda)
        {
            // Add throws ArgumentException when the prefix is already registered, ignoring case.
            _lambdas.Add(urlPrefix, lambda);
        }

        void IRequestHandlerEx.RegisterHandler(string url, ResourceHandler handler)
        {
            var uri = new Uri(url);
            var key = uri.GetLeftPart(UriPartial.Path);
            // Replaces any existing handler under the key, including a cached file handler.
            _handlers[key] = new SimpleResourceRequestHandler(handler, _logFactory, _requestCounter);
        }

        void IRequestHandlerEx.UnregisterHandler(string url)
        {
            var uri = new Uri(url);
            var key = uri.GetLeftPart(UriPartial.Path);
            // Removing an absent key does nothing. This can also evict a cached file handler,
            // which is rebuilt on the next request.
            _handlers.Remove(key);
        }
    }
}
