/*
 * Builds one HTTP connection handler for a listener prefix and registers the supplied request
 * handlers on it. Each Create call gets a fresh listener from the provider, a factory that makes a
 * new queue with its own lock, and a factory that makes one queue handler per queue. The
 * dependencies held by this factory are passed to every handler it creates, so all of them share
 * one certificate validator, log manager, parameter set and recorder instance. Performance
 * counters are fetched from the pool provider only when the caller asks for them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using SelneTro.Common.Monitoring;
using SelneTro.Common.Security.Privileges;
using SelneTro.ExtendedFramework;
using SelneTro.Logging;

namespace SelneTro.Common.Communication.Server
{
    internal class HttpConnectionHandlerFactory : IHttpConnectionHandlerFactory
    {
        /// <summary>
        /// Invoked once per Create, so each created connection handler wraps its own listener.
        /// </summary>
        private readonly Func<IHttpListenerWrapper> _listenerProvider;
        private readonly ISelneTroClientCertificateValidator _selneTroClientCertValidator;
        /// <summary>
        /// Invoked only when usePerformanceCounters is true; otherwise the handler receives null.
        /// </summary>
        private readonly Func<ICommonPerformanceCounterPool> _commonPerformanceCounterPoolProvider;
        private readonly IQSLogManager _logManager;
        private readonly ISystemPrivileges _systemPrivileges;
        private readonly IServerGlobalParameters _globalParameters;
        private readonly IRecorder _recorder;

        public HttpConnectionHandlerFactory(Func<IHttpListenerWrapper> listenerProvider,
                                            Func<ICommonPerformanceCounterPool> commonPerformanceCounterPoolProvider,
                                            ISelneTroClientCertificateValidator selneTroClientCertValidator,
                                            IQSLogManager logManager,
                                            ISystemPrivileges systemPrivileges,
                                            IServerGlobalParameters globalParameters,
                                            IRecorder recorder)
        {
            _listenerProvider = listenerProvider;
            _selneTroClientCertValidator = selneTroClientCertValidator;
            _commonPerformanceCounterPoolProvider = commonPerformanceCounterPoolProvider;
            _logManager = logManager;
            _systemPrivileges = systemPrivileges;
            _globalParameters = globalParameters;
            _recorder = recorder;
        }

        /// <summary>
        /// The handler leaves this method undisposed, so the caller owns it and must dispose it.
        /// </summary>
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope",
            Justification = "Object is returned")]
        public IHttpConnectionHandler Create(string connectionName, string connectionCategory,
                                             string prefix,
                                             IEnumerable<KeyValuePair<string, IRequestHandler>> requestHandlers,
                                             int nWorkerThreadsMultiplier, bool usePerformanceCounters = false, bool useResponseDuplication = false)
        {
            // The first lambda receives a queue and builds its queue handler around the same
            // _recorder, and useResponseDuplication reaches only the context factory, where it
            // makes GET requests candidates for duplication.
            IHttpConnectionHandler handler = new HttpConnectionHandler(
                prefix, _listenerProvider(), httpConnectionQueue =>
                    new HttpConnectionQueueHandler(
                        () => _recorder,
                        _selneTroClientCertValidator, httpConnectionQueue,
                        _globalParameters,
                        _logManager
                        ),
                () => new HttpConnectionQueue(new ReferenceLock<IHttpListenerRequestContext>(),_logManager),
                new HttpListenerRequestContextFactory(new DateTimeProvider(), useResponseDuplication),
                _logManager, nWorkerThreadsMultiplier, _systemPrivileges, _globalParameters,
                usePerformanceCounters ? _commonPerformanceCounterPoolProvider() : null,
                new XrfKeyValidator())
            {
                ConnectionName = connectionName,
                ConnectionCategory = connectionCategory
            };
            // The sequence is enumerated once after construction, and its pairs are added in the
            // order it yields them; a null sequence throws here.
            foreach (var handle in requestHandlers)
            {
                handler.RequestHandlers.Add(handle.Key, handle.Value);
            }
            return handler;
        }
    }
}
