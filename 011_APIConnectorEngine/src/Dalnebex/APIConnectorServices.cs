/*
 * Gathers everything a connector is handed when it is initialised: an environment with the user
 * ID, file system access and proxy details, a logger, a settings storer, an API usage tracker,
 * in-memory stores, serialisation service creators, an OAuth2 token cache, a parameter encryptor
 * and a cache. The constructor reads these from ConnectorCfg in a fixed order and throws
 * QwcException for a missing logger, settings storer or tracker. It checks the cache factory only
 * when the connector's IRequireACache answer asks for a cache. Every member is an explicit
 * interface implementation, so callers reach it only through IAPIConnectorServices. The helper
 * factory methods build a new HTTP or OAuth helper on each call, sharing this object's logger,
 * tracker and settings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Security.Cryptography;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using APIConnectorInterfaces;
using System.Net;
using APIConnectorInterfaces.HTTP_and_Authorisation;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorInterfaces.Exceptions;
using APIConnectorInterfaces.Qwc;


namespace APIConnectorEngine.Dalnebex
{
    internal class APIConnectorServices : IAPIConnectorServices
    {
        private readonly ISettingsStorer _settingsStorer;
        private readonly IAPIUsageTracker _apiTracker;
        private readonly ICache _cache;
        private readonly IDataHelper _dataHelper;
        private readonly IQwcLogger _logger;
        private readonly IInMemoryStore _connectorAndUserInMemoryStore;
        /// <summary>
        /// Both creators are stored uncalled and run only when a connector asks for a serialisation
        /// service; one is scoped to connector and user, the other to the connector alone.
        /// </summary>
        private readonly Func<string, ISerialisationService> _connectorAndUserScopedSerialisationService;
        private readonly Func<string, ISerialisationService> _connectorScopedSerialisationService;
        private readonly IOAuth2AccessTokenCachingService _oAuth2AccessTokenCachingService;
        private readonly IInMemoryStore _connectorWideInMemoryStore;
        private readonly IEnvironment _env;
        private readonly IEncryptor _paramEncryptor;

        /// <summary>
        /// Throws QwcException when the logger, settings storer or API call logger factory is
        /// null or returns null; the cache factory is checked the same way only when a cache is
        /// needed.
        /// </summary>
        internal APIConnectorServices(IRequireACache cacheDecision, ConnectorCfg cfg)
        {
            // The proxy members are stored as delegates, so IsProxyEnabled and Proxy ask the Web
            // helper again on each read and follow later proxy changes, while ProxyConfig is read
            // once, here.
            _env = new Environment
            {
                UserID = cfg.UserID,
                FileSystemAccess = cfg.FileSystemAccess,
                UseProxyFunc = () => APIConnectorInterfaces.Helpers.Web.UseProxy,
                ProxyFunc = APIConnectorInterfaces.Helpers.Web.GetProxy,
                ProxyConfig = APIConnectorInterfaces.Helpers.Web.ProxyConfig,
                ConnectorSettings = cfg.ConnectorSettings
            };
            // The encryptor is kept as given, with no null check.
            _paramEncryptor = cfg.ParamEncryptor;

            if (cfg.GetLogger == null)
            {
                throw new QwcException("cfg.GetLogger is null.");
            }
            else
            {
                // The logger is resolved first because the DataHelper built just below takes it.
                _logger = cfg.GetLogger();
            }
            if (_logger == null)
            {
                throw new QwcException("cfg.GetLogger() returned null.");
            }

            _dataHelper = new Connector_Services.DataHelper(_logger);

            if (cfg.GetUserSpecificSettingsStorer != null)
            {
                _settingsStorer = cfg.GetUserSpecificSettingsStorer();
                if (_settingsStorer == null)
                {
                    throw new QwcException("cfg.GetUserSpecificSettingsStorer() returned null.");
                }
            }
            else
            {
                throw new QwcException("cfg.GetUserSpecificSettingsStorer is null.");
            }



            if (cfg.GetUserSpecificAPICallLogger == null)
            {
                throw new QwcException("cfg.GetUserSpecificAPICallLogger is null.");
            }
            else
            {
                _apiTracker = cfg.GetUserSpecificAPICallLogger();
            }
            if (_apiTracker == null)
            {
                throw new QwcException("cfg.GetUserSpecificAPICallLogger() returned null.");
            }


            // These two stores are obtained here, without the null checks applied to the logger,
            // settings storer and tracker.
            _connectorAndUserInMemoryStore = cfg.GetConnectorAndUserScopedInMemoryStore();
            _connectorWideInMemoryStore = cfg.GetConnectorScopedInMemoryStore();
            _connectorAndUserScopedSerialisationService = cfg.GetConnectorAndUserScopedSerializationServiceCreator;
            _connectorScopedSerialisationService = cfg.GetConnectorScopedSerializationServiceCreator;
            _oAuth2AccessTokenCachingService = cfg.OAuth2AccessTokenCachingService;

            // A null decision counts as needing a cache. For example, if the wrapper passes null
            // for a listing, or the connector does not implement IRequireACache,
            // GetUserSpecificCache must exist and return non-null.
            bool needCache = true;
            if (cacheDecision != null)
            {
                needCache = cacheDecision.NeedCache;
            }

            if (needCache)
            {
                if (cfg.GetUserSpecificCache != null)
                {
                    _cache = cfg.GetUserSpecificCache();
                    if (_cache == null)
                    {
                        throw new QwcException("cfg.GetUserSpecificCache() returned null.");
                    }
                }
                else
                {
                    throw new QwcException("cfg.GetUserSpecificCache is null.");
                }
            }
            else
            {
                // When a connector says it needs no cache, it gets NotACache.Default rather than a
                // null field, and GetUserSpecificCache is never called, even if it is null.
                _cache = NotACache.Default;
            }
        }

        /// <summary>
        /// Explicit implementations: these members are invisible on an APIConnectorServices
        /// reference until it is cast to IAPIConnectorServices.
        /// </summary>
        IEnvironment IAPIConnectorServices.Environment => _env;

        IOAuth2AccessTokenCachingService IAPIConnectorServices.OAuth2AccessTokenCachingService =>
            _oAuth2AccessTokenCachingService;

        IInMemoryStore IAPIConnectorServices.ConnectorAndUserScopedInMemoryStore => _connectorAndUserInMemoryStore;

        IInMemoryStore IAPIConnectorServices.ConnectorWideInMemoryStore => _connectorWideInMemoryStore;

        Func<string, ISerialisationService> IAPIConnectorServices.GetConnectorAndUserScopedSerializationServiceCreator =>
            _connectorAndUserScopedSerialisationService;

        Func<string, ISerialisationService> IAPIConnectorServices.GetConnectorScopedSerializationServiceCreator =>
            _connectorScopedSerialisationService;

        IAPIUsageTracker IAPIConnectorServices.APICallTracker => _apiTracker;

        IDataHelper IAPIConnectorServices.DataHelper => _dataHelper;

        ICache IAPIConnectorServices.Cache => _cache;

        IEncryptor IAPIConnectorServices.ParamEncryptor => _paramEncryptor;

        ISettingsStorer IAPIConnectorServices.Settings => _settingsStorer;

        IQwcLogger IAPIConnectorServices.Logger => _logger;

        void IAPIConnectorServices.AttemptToShowUserBalloon(string message)
        {
            APIConnectorInterfaces.Helpers.Injected.ShowBalloon(message);
        }

        /// <summary>
        /// A fresh HttpHelper is returned on each call; only the logger is shared between them.
        /// </summary>
        IHttpHelper IAPIConnectorServices.GetHttpHelper(bool logErrorsInternally)
        {
            return new HttpHelper(_logger, logErrorsInternally);
        }

        APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1.IOAuth1APIHelper IAPIConnectorServices.GetOAuth1APIHelper(
            APIConnectorInterfaces.HTTP_and_Authorisation.OAuth1.IOAuth1Implementation oAuth1Implementation)
        {
            return new OAuth.OAuth1.OAuth1APIHelper(oAuth1Implementation, _apiTracker);
        }

        APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.IOAuth2WithRefreshTokenAPIHelper IAPIConnectorServices.GetOAuth2WithRefreshTokenAPIHelper(
            bool isRunningInSense, APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.IOAuth2ImplementationRefreshToken oauthImpl)
        {
            // Passing this lets the refresh-token helper reach the other services, alongside the
            // token caching service taken from cfg.
            return new OAuth.OAuth2.OAuth2APIHelperWithRefreshToken(this, isRunningInSense, oauthImpl,
                _oAuth2AccessTokenCachingService);
        }

        APIConnectorInterfaces.HTTP_and_Authorisation.OAuth2.IOAuth2APIHelper IAPIConnectorServices.GetOAuth2APIHelperNoRefreshToken(bool isRunningInSense)
        {
            // The cast is needed because the members are explicit implementations.
            // isRunningInSense is passed on as GetHttpHelper's logErrorsInternally flag, so with
            // true the HTTP helper logs its own errors.
            var thiss = (IAPIConnectorServices)this;
            return new OAuth.OAuth2.OAuth2APIHelper(thiss.APICallTracker, thiss.Logger, thiss.GetHttpHelper(isRunningInSense), thiss.Settings);
        }

        internal class Environment : IEnvironment
        {
            internal Func<bool> UseProxyFunc;
            internal Func<IWebProxy> ProxyFunc;


            public FileSystemAccess FileSystemAccess { get; internal set; }
            /// <summary>
            /// Evaluated on every read; the constructor above always sets both delegates.
            /// </summary>
            public bool IsProxyEnabled => UseProxyFunc();
            public IWebProxy Proxy => ProxyFunc();
            public APIConnectorInterfaces.Interfaces.IProxyConfig ProxyConfig { get; internal set; }
            /// <summary>
            /// Unlike the other properties, UserID can be set from outside the assembly after
            /// construction.
            /// </summary>
            public string UserID { get; set; }
            public IConnectorSettings ConnectorSettings { get; internal set; }
        }
    }
}
