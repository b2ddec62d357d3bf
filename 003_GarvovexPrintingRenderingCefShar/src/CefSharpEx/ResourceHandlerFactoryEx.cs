using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CefSharp;

namespace Garvovex.Printing.Rendering.CefSharp.CefSharpEx
{
    /// <summary>
    /// Resource handler factory serving registered handlers, file paths and stream factories.
    /// </summary>
    internal class ResourceHandlerFactoryEx : IResourceHandlerFactoryEx
    {
		ICefSharpLoggerFactory _logFactory;
        readonly log4net.ILog _streamResourceHandlerLog;

		/// <summary>
		/// ctor of <see cref="ResourceHandlerFactoryEx"/>.
		/// </summary>
		/// <param name="logFactory"></param>
		public ResourceHandlerFactoryEx(ICefSharpLoggerFactory logFactory)
		{
			_logFactory = logFactory;
			_streamResourceHandlerLog = logFactory.GetLog(typeof(StreamResourceHandler));
        }

        /// <summary>
        /// Dictionary of handlers to register by url.
        /// </summary>
        readonly Dictionary<string, IResourceHandler> _handlers = new Dictionary<string, IResourceHandler>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Dictionary of paths to register by corresponding url prefix.
        /// </summary>
        readonly Dictionary<string, string> _paths = new Dictionary<string, string>();

        /// <summary>
        /// Dictionary of functions to create streams to register by corresponding url prefix.
        /// </summary>
        readonly Dictionary<string, Func<string, Stream>> _lambdas = new Dictionary<string, Func<string, Stream>>(StringComparer.InvariantCultureIgnoreCase);

        /// <summary>
        /// Returns an empty memory stream.
        /// </summary>
        readonly MemoryStream _emptyResponse = new MemoryStream();

        /// <summary>
        /// Returns a specialized resource handler for urls and resources registered in this class.
        /// </summary>
        /// <param name="browserControl">Used to parse browser control. <see cref="IWebBrowser" />.</param>
        /// <param name="browser"> Used to parse browser. <see cref="IWebBrowser" /></param>
        /// <param name="frame">Used to parse frame. <see cref="IFrame" /></param>
        /// <param name="request">Used to get requested url. <see cref="IRequest" />.</param>
        /// <returns><see cref="IResourceHandler"/> that is customized for unknown or registered handlers, paths, lambdas.</returns>
        IResourceHandler IResourceHandlerFactory.GetResourceHandler(IWebBrowser browserControl, IBrowser browser, IFrame frame, IRequest request)
        {
			var requestedUrl = new Uri(request.Url).GetLeftPart(UriPartial.Path);

            IResourceHandler handler;
            if (_handlers.TryGetValue(requestedUrl, out handler))
            {
                return handler;
            }

            // Paths are tried in dictionary order, and the first matching prefix wins even when
            // its file is missing. A longer prefix registered later never gets a chance.
            foreach (var e in _paths.Keys)
            {
                // This is a case-sensitive ordinal prefix test, unlike the case-insensitive keys
                // of _handlers and _lambdas.
                if (requestedUrl.StartsWith(e))
                {
                    var relativeUrl = requestedUrl.Substring(e.Length);
                    // The relative part is resolved against the folder URI. For example, folder
                    // "C:/web/" plus "css/a.css" gives "C:/web/css/a.css". Without a trailing
                    // slash on the folder, its last segment would be replaced.
                    var uri = new Uri(new Uri(_paths[e]), relativeUrl);
                    var file = uri.LocalPath;
                    if (File.Exists(file))
                    {
                        var mime = ResourceHandler.GetMimeType(Path.GetExtension(file));
                        var fileHandler = ResourceHandler.FromFilePath(file, mime);
                        // The caching means a file found once is served by the same handler from
                        // then on, without checking the disk again.
                        _handlers[requestedUrl] = fileHandler; // save handler to avoid resolving the file twice
                        return fileHandler;
                    }
                    else
                    {
						// A matched prefix with no file ends the lookup here, so lambdas are never
						// consulted for that URL.
						_streamResourceHandlerLog.Error($"no file found for resource {file}, returning empty stream");
						// The same _emptyResponse instance is handed to every handler created
						// here.
						return ResourceHandler.FromStream(_emptyResponse, "text/html");
                    }
                }
            }

            // Unlike the lookups above, lambda prefixes are matched against the full request URL,
            // query included.
            var streamFactory = _lambdas
                .Where(urlPrefix => request.Url.StartsWith(urlPrefix.Key, StringComparison.InvariantCultureIgnoreCase))
                .Select(p => p.Value)
                .FirstOrDefault();
            // Null tells CefSharp that this factory does not handle the request.
            if (streamFactory == null) return null;

            // A new handler is created per request, and the stream factory is invoked inside
            // StreamResourceHandler.
            handler = new StreamResourceHandler(streamFactory, _streamResourceHandlerLog);

            return handler;
        }

        /// <summary>
        /// Returns whether any handler, path or lambda is registered.
        /// </summary>
        bool IResourceHandlerFactory.HasHandlers { get { return _handlers.Count > 0 || _paths.Count > 0 || _lambdas.Count > 0; } }


        /// <summary>
        /// Registers a path for given url.
        /// </summary>
        /// <param name="url">Value of url to register.</param>
        /// <param name="path">Value of path to register for given url.</param>
        void IResourceHandlerFactoryEx.RegisterPath(string url, string path)
        {
            var requestedUrl = new Uri(url).GetLeftPart(UriPartial.Path);

            // Re-registering the same URL replaces the folder, because the indexer overwrites.
            _paths[requestedUrl] = path;
        }

        /// <summary>
        /// Registers a url prefix and lambda with given url prefix.
        /// </summary>
        /// <param name="urlPrefix">Value of url prefix to register.</param>
        /// <param name="lambda">Value of lambda to register for given url prefix.</param>
        void IResourceHandlerFactoryEx.RegisterLambda(string urlPrefix, Func<string, Stream> lambda)
        {
            // Add throws on a prefix that is already registered, compared case-insensitively,
            // unlike the overwrite behaviour of RegisterPath and RegisterHandler.
            _lambdas.Add(urlPrefix, lambda);
        }

        /// <summary>
        /// Registers a handler for given url.
        /// </summary>
        /// <param name="url">Value of url to register.</param>
        /// <param name="handler">Value of resource to register for given url.</param>
        void IResourceHandlerFactoryEx.RegisterHandler(string url, ResourceHandler handler)
        {
            var requestedUrl = new Uri(url).GetLeftPart(UriPartial.Path);

            // The key is normalised the same way as in GetResourceHandler, so query strings in the
            // registered url are ignored.
            _handlers[requestedUrl] = handler;
        }

        /// <summary>
        /// Unregisters a handler for given url.
        /// </summary>
        /// <param name="url">Value of url to unregister.</param>
        void IResourceHandlerFactoryEx.UnregisterHandler(string url)
        {
            var requestedUrl = new Uri(url).GetLeftPart(UriPartial.Path);

            // Removing a URL that is not registered is a no-op. This also evicts file handlers
            // cached by the path lookup.
            _handlers.Remove(requestedUrl);
        }
    }
}
