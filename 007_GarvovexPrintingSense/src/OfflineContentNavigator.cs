/*
 * Serves content requests against offline snapshot data by pairing a mashup server with
 * per-request resolvers. The constructor starts a background task that gets or registers a mashup
 * server with the RenderingManager, and Render blocks on that task and caches its result. Process
 * turns each request into a resolver through the supplied factory and runs every resolver against
 * the concrete navigator. Close unregisters the cached server and is reached through the
 * interface, through Dispose and through the finalizer.
 */
using Garvovex.Engine.Extensions;
using Garvovex.Printing.Sense.Connection;
using Garvovex.Printing.Sense.Contents;
using Garvovex.Printing.Sense.Core;
using Garvovex.Printing.Sense.Mashup;
using Garvovex.Printing.Sense.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Garvovex.Printing.Sense
{
    /// <summary>
    /// The type parameter names the concrete subclass, so resolvers receive it typed. Process casts
    /// this to that type, and the cast only succeeds when a subclass passes itself as the argument.
    /// </summary>
    public abstract class OfflineContentNavigator<TOfflineContentNavigator> : IContentNavigator, IDisposable
        where TOfflineContentNavigator : OfflineContentNavigator<TOfflineContentNavigator>
    {
        private readonly RenderingManager _renderingManager;
        private readonly Task<IMashupServer> _render;
        private IMashupServer _mashupServer;
        /// <summary>
        /// The registration task and Render both take this lock, so the cached server is read and
        /// written under one lock.
        /// </summary>
        private readonly object _browserCreationSyncObj = new object();

        protected OfflineContentNavigator(OfflineConnectionString connectionString,
            Func<IContentRequest, IContentRequestResolver<TOfflineContentNavigator>> contentResolverFactory,
            IExportStorage exportStorage, RenderingManager renderingManager)
        {
            _renderingManager = renderingManager;
            ContentResolverFactory = contentResolverFactory;
            // Registration runs off the constructor thread, so construction does not wait for the
            // server. A non-desktop connection string passes true as the second argument.
            _render = Task.Factory.StartNew(() =>
            {
                lock (_browserCreationSyncObj)
                {
                    return _renderingManager.GetOrRegisterMashupServer(connectionString.GetServerHttpUri(), !connectionString.Desktop, exportStorage);
                }
            });
        }

        ~OfflineContentNavigator()
        {
            Close();
        }

        internal IMashupServer Render
        {
            get
            {
                // Blocks until registration finishes. If the task faulted, the error surfaces here
                // as an AggregateException.
                _render.Wait();
                lock (_browserCreationSyncObj)
                {
                    if (_mashupServer != null)
                        return _mashupServer;

                    _mashupServer = _render.Result;
                    return _mashupServer;
                }
            }
        }

        protected Func<IContentRequest, IContentRequestResolver<TOfflineContentNavigator>> ContentResolverFactory { get; private set; }

        /// <summary>
        /// When the navigator started; offline content (snapshot data) is never reloaded, so it also stands for the
        /// document and metadata reload times.
        /// </summary>
        public DateTime StartupTimestamp { get; } = DateTime.UtcNow;

        public DateTime OpenDocumentReloadTimestamp() => StartupTimestamp;

        public DateTime LastDocumentReloadTimestamp() => StartupTimestamp;

        public DateTime OpenMetadataReloadTimestamp() => StartupTimestamp;

        public DateTime LastMetadataReloadTimestamp() => StartupTimestamp;

        protected virtual IFilterResponse Filter(IFilterRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Both ToArray calls matter. The first creates every resolver, and the second starts every
        /// ExecuteAsync before any result is awaited. AsParallel then collects the results in
        /// parallel. A null sequence yields an empty result instead of throwing.
        /// </summary>
        protected virtual IEnumerable<IContentResponse> Process(IEnumerable<IContentRequest> requests)
        {
            if (requests == null)
                return Enumerable.Empty<IContentResponse>();

            return requests.Select(r => ContentResolverFactory(r))
                .ToArray()
                .Select(cr => cr.ExecuteAsync((TOfflineContentNavigator)this))
                .ToArray()
                .AsParallel()
                .Select(tcr => tcr.Result).Cached();
        }

        /// <summary>
        /// Passes the server that Render cached, so it unregisters what Render handed out. The
        /// finalizer and Dispose both route here.
        /// </summary>
        protected virtual void Close()
        {
            if (_renderingManager != null)
                _renderingManager.UnregisterMashupServer(_mashupServer);
        }

        IFilterResponse IContentNavigator.Filter(IFilterRequest request)
        {
            return Filter(request);
        }

        IEnumerable<IContentResponse> IContentNavigator.Process(IEnumerable<IContentRequest> requests)
        {
            return Process(requests);
        }

        void IContentNavigator.Close()
        {
            Close();
        }

        void IDisposable.Dispose()
        {
            Close();
            // Close has already run, so the finalizer is skipped.
            GC.SuppressFinalize(this);
        }
    }

    internal class OfflineContentNavigator : OfflineContentNavigator<OfflineContentNavigator>
    {
        public OfflineContentNavigator(OfflineConnectionString connectionString,
            Func<IContentRequest, IContentRequestResolver<OfflineContentNavigator>> contentResolverFactory,
            IExportStorage exportStorage, RenderingManager renderingManager)
            : base(connectionString, contentResolverFactory, exportStorage, renderingManager)
        {
        }
    }
}
