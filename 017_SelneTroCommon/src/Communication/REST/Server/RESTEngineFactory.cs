/*
 * Builds RESTEngine instances that share the dependencies injected once through the constructor.
 * Each Create call resolves a contract resolver factory and a log manager from the lifetime scope.
 * It then hands them, the stored dependencies and the caller's root path, port, connection name,
 * SSL flag and temporary path to a new engine.
 */
using Autofac;
using SelneTro.Common.Communication.Server;
using SelneTro.Common.Serialization.ContractResolver;
using SelneTro.IO;
using SelneTro.Logging;
using System;
using static SelneTro.Common.Communication.Server.HttpConnectionHandler;

namespace SelneTro.Common.Communication.REST.Server
{
    public class RESTEngineFactory : IRESTEngineFactory
    {
        private readonly ILifetimeScope _lifetimeScope;
        private readonly IHttpConnectionHandlerFactory _httpConnectionHandlerFactory;
        private readonly IFileSystem _fileSystem;
        private readonly IMultipartFormdataParser _multipartParser;
        /// <summary>
        /// Delegate taking a HandleRequest callback and a flag; it is passed to every engine
        /// unchanged.
        /// </summary>
        private readonly Func<HandleRequest, bool, IRequestHandler> _requestHandlerProvider;
        private readonly IRESTEngineGlobalParameters _globalParameters;

        public RESTEngineFactory(
            ILifetimeScope lifetimeScope,
            IHttpConnectionHandlerFactory httpConnectionHandlerFactory, 
            IFileSystem fileSystem,
            IMultipartFormdataParser multipartParser,
            Func<HandleRequest, bool, IRequestHandler> requestHandlerProvider,
            IRESTEngineGlobalParameters globalParameters)
        {
            _lifetimeScope = lifetimeScope;
            _httpConnectionHandlerFactory = httpConnectionHandlerFactory;
            _fileSystem = fileSystem;
            _multipartParser = multipartParser;
            _requestHandlerProvider = requestHandlerProvider;
            _globalParameters = globalParameters;
        }

        public IRESTEngine Create(string serverRootPath, int port, string connectionName, bool useSSL, string temporaryPath = "")
        {
                // Resolved anew on every Create call rather than once in the constructor;
                // Autofac's Resolve throws if the scope has no registration for either service.
                var contractResolver = _lifetimeScope.Resolve<IContractResolverFactory>();
            var logger = _lifetimeScope.Resolve<IQSLogManager>();

            return new RESTEngine(_lifetimeScope, serverRootPath, port, connectionName, useSSL, _httpConnectionHandlerFactory, 
                contractResolver, logger, _fileSystem, _multipartParser, _requestHandlerProvider, _globalParameters, temporaryPath);
        }
    }
}
