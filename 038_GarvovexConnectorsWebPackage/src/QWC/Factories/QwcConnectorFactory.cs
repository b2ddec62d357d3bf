/*
 * Builds the per-call connector configuration and hands it to the shared ConnectorFactory to get a
 * connector wrapper. CreateConnectorWrapper creates fresh loggers for each call and fills a
 * ConnectorCfg with settings, user id, logging delegates and in-memory stores. It then picks where
 * OAuth2 tokens and scoped serialised data are kept, by product variant: JSON files under the
 * source directories for BROWSER, or the resolved caching service for WINDOWS and COMBINED. The
 * in-memory stores come from a static store shared by every factory instance, so they outlive a
 * single call. Any other variant throws a QwcException before a wrapper is created.
 */
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Implementations;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac.Features.AttributeFilters;
using GarvovexView.Qvx.QvxLibrary;
using GarvovexView.Qvx.QvxLibrary.Services;
using Garvovex.Connectors.WebPackage.QWC.Services;
using Garvovex.Connectors.WebPackage.Services;
using Garvovex.Connectors.WebPackage.Startup;
using System.IO;
using Garvovex.Connectors.WebPackage.QWC.Logging;

namespace Garvovex.Connectors.WebPackage.QWC.Factories
{
    public class QwcConnectorFactory : IQwcConnectorFactory
    {
        /// <summary>
        /// Static, so all instances and calls share it. The keys built in CreateConnectorWrapper
        /// split it by connector, and by connector, tenant and user.
        /// </summary>
        private static readonly InMemoryStore _inMemoryCache = new InMemoryStore();
        private readonly IPathService _pathService;
        private readonly ICachingServiceResolver _cachingServiceResolver;
        private readonly IQwcLoggerFactory _loggerFactory;
        private readonly ProductConfig _productConfig;
        private readonly IConnectorSettings _connectorSettings;
        private readonly IEncryptor _tempStateEncryptor;
        private readonly IEncryptor _paramEncryptor;
        private readonly ConnectorFactory _connectorFactory;

        /// <summary>
        /// Autofac uses KeyFilter to pick the two IEncryptor registrations by their keys. The
        /// settings service is read only once here, so settings that change after construction are
        /// not seen by this factory.
        /// </summary>
        public QwcConnectorFactory(
            [KeyFilter("TempStateEncryptor")] IEncryptor tempStateEncryptor,
            [KeyFilter("ParamEncryptor")] IEncryptor paramEncryptor,
            IPathService pathService,
            IQwcLoggerFactory loggerFactory,
            ProductConfig productConfig,
            IConnectorSettingsService connectorSettingsService,
            ICachingServiceResolver cachingServiceResolver,
            ConnectorFactory connectorFactory
            )
        {
            _pathService = pathService;
            _cachingServiceResolver = cachingServiceResolver;
            _loggerFactory = loggerFactory;
            _productConfig = productConfig;
            _connectorSettings = connectorSettingsService.Get();
            _tempStateEncryptor = tempStateEncryptor;
            _paramEncryptor = paramEncryptor;
            _connectorFactory = connectorFactory;
        }

        /// <summary>
        /// The sourceId must be non-empty: IsFileSource throws a QwcException on null or empty.
        /// That happens after the loggers are created but before any configuration is built.
        /// </summary>
        public IAPIConnectorWrapper CreateConnectorWrapper(string connectorId, string sourceId, EngineCallContext engineCallContext)
        {
            var globalLogger = _loggerFactory.GlobalLogger;
            globalLogger.Trace(this, $"CreateConnectorWrapper called for {connectorId}.", engineCallContext.ToAdditionalInfo());
            // Both loggers are created once per call and captured by the delegates below. Every
            // GetLogger or GetUserSpecificAPICallLogger call on this configuration therefore
            // returns the same instance.
            var apiCallLogger = _loggerFactory.CreateApiCallLogger(connectorId, engineCallContext);
            var qwcLogger = _loggerFactory.CreateConnectorLogger(connectorId, engineCallContext);
            globalLogger.Trace(this, $"Created QWC Logger {qwcLogger.GetType().Name}", engineCallContext.ToAdditionalInfo());
            globalLogger.Trace(this, $"Created API Call Logger {apiCallLogger.GetType().Name}", engineCallContext.ToAdditionalInfo());

            var productVariant = _productConfig.ProductVariant;
            // For example, sourceId "File_Dropbox" starts with the file prefix and yields FILE,
            // while "Dropbox" yields STANDARD.
            var connectorVariant = QwcIntegratedHelpers.IsFileSource(sourceId) ? eConnectorVariant.FILE : eConnectorVariant.STANDARD;
            // The user cache is the no-op PlaceholderCache. Each call to
            // GetUserSpecificSettingsStorer returns a new, empty InMemorySettingsStorer, so
            // settings saved through one storer are not visible through the next. The scoped
            // stores are looked up in the static store by key; for connector "C", tenant "t" and
            // user "u" the second key is "ConnectorAndUserScopedInMemoryStore_C_t_u". The
            // configuration gets a NullEncryptor as ParamEncryptor, not the keyed encryptor held
            // in _paramEncryptor.
            var connectorCfg = new ConnectorCfg
            {
                ConnectorSettings = _connectorSettings,
                UserID = UserIdChecker.Check(engineCallContext.UserId),
                FileSystemAccess = FileSystemAccess.NONE,
                GetUserSpecificCache = () => PlaceholderCache.Default,
                GetUserSpecificSettingsStorer = () => new InMemorySettingsStorer(globalLogger),
                GetUserSpecificAPICallLogger = () => apiCallLogger,
                GetLogger = () => qwcLogger,
                GetConnectorScopedInMemoryStore = () => _inMemoryCache.Get($"ConnectorScopedInMemoryStore_{connectorId}", () => new InMemoryStore()),
                GetConnectorAndUserScopedInMemoryStore = () => _inMemoryCache.Get($"ConnectorAndUserScopedInMemoryStore_{connectorId}_{engineCallContext.TenantId}_{engineCallContext.UserId}", () => new InMemoryStore()),
                ParamEncryptor = new NullEncryptor(),
            };

            if (productVariant == eProductVariant.BROWSER)
            {
                connectorCfg.ConnectorContext = ConnectorContext.Get(productVariant, connectorVariant);
                var sourceDir = _pathService.SourceDir(sourceId, false);
                // Tokens go to CachedAccessTokens.json in the source-and-user directory. A scope
                // such as "prefs" maps to prefs.json in the source-and-user directory for
                // connector-and-user data, or in the source directory for connector data.
                var sourceAndUserDir = _pathService.SourceAndUserDir(sourceId, UserIdChecker.Check(engineCallContext.UserId), false);

                //Storing OAuth2 tokens in a single file
                connectorCfg.OAuth2AccessTokenCachingService = new FileBasedOAuth2AccessTokenCachingService(new FileBasedSerialisationService(Path.Combine(sourceAndUserDir, "CachedAccessTokens.json"), qwcLogger, false), _tempStateEncryptor, qwcLogger);

                //Storing anything for specific connectors and users
                connectorCfg.GetConnectorAndUserScopedSerializationServiceCreator = (scope) => new FileBasedSerialisationService(Path.Combine(sourceAndUserDir, $"{scope}.json"), qwcLogger, false);

                //Storing anything for specific connectors
                connectorCfg.GetConnectorScopedSerializationServiceCreator = (scope) => new FileBasedSerialisationService(Path.Combine(sourceDir, $"{scope}.json"), qwcLogger, false);
            }
            else if (productVariant == eProductVariant.WINDOWS || productVariant == eProductVariant.COMBINED)
            {
                // Resolved on every call, not held by the factory.
                var cachingService = _cachingServiceResolver.Resolve();
                connectorCfg.ConnectorContext = ConnectorContext.Get(productVariant, connectorVariant);

                // Only logs a warning, so an empty tenant id still flows into the prefix below;
                // connector "C" and user "u" then give "C__u". Connector-and-user data uses keys
                // such as "C_t_u_prefs", while connector-scoped data is keyed by the connector id
                // alone.
                QwcIntegratedHelpers.CheckTenantId(engineCallContext.TenantId, qwcLogger, nameof(CreateConnectorWrapper));

                //Storing anything for specific connectors and users
                string prefix = $"{connectorId}_{engineCallContext.TenantId}_{engineCallContext.UserId}";

                //Storing OAuth2 tokens
                connectorCfg.OAuth2AccessTokenCachingService = new OAuth2AccessTokenCachingService(prefix, cachingService, _tempStateEncryptor, qwcLogger);

                //Storing anything for specific connectors and users
                connectorCfg.GetConnectorAndUserScopedSerializationServiceCreator = (scope) => new CachingServicebackedSerialisationService($"{prefix}_{scope}", cachingService, qwcLogger);

                //Storing anything for specific connectors
                connectorCfg.GetConnectorScopedSerializationServiceCreator = (scope) => new CachingServicebackedSerialisationService(connectorId, cachingService, qwcLogger);
            }
            else
            {
                throw new QwcException($"Unexpected {nameof(eProductVariant)}='{productVariant}'");
            }

            return _connectorFactory.CreateConnectorWrapper(connectorId, connectorCfg);
        }

        /// <summary>
        /// Exposes the encryptor registered under "ParamEncryptor" to callers of the factory.
        /// </summary>
        public IEncryptor ParamEncryptor
        {
            get { return _paramEncryptor; }
        }
    }
}
