/*
 * Builds the services a Kubernetes-style deployment needs, taking its settings from environment
 * variables: Init chooses the connector and source filters, the in-memory caching service, the
 * connector settings service, the two AES encryptors and the outbound proxy, logging each choice
 * through the logger given to SetLogger. SetLogger must therefore run before Init, and Init before
 * RegisterAdditionalDependencies, which hands the caching service built in Init to the Autofac
 * container. GetLoggingConfig uses none of that state and reads its own environment variables.
 * Where a custom key variable is empty, a built-in key from the end of the class is used and a
 * warning is logged.
 */
using System;
using System.IO;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary.Services;
using Autofac;
using Autofac.Builder;
using Autofac.Features.AttributeFilters;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.Services;
using Garvovex.Connectors.WebPackage.Startup;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Exceptions;
using static APIConnectorInterfaces.Helpers;
using APIConnectorInterfaces.Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using APIConnectorEngine.Dalnebex;

using CommonSDK = Garvovex.Connectors.SDK.Common;
using LogSDKQLikViewQvxLibraryLogging = GarvovexView.Qvx.QvxLibrary.Logging;

namespace CaldaRix.Startup
{
    /// <summary>
    /// Configures services for the product
    /// </summary>
    public class ProductServices_K8s : IProductServices
    {

        /// <summary>
        /// Null until SetLogger runs; Init and Create log through it, so SetLogger has to be called
        /// first.
        /// </summary>
        private IQwcLogger _globalLogger;
        /// <summary>
        /// Assigned only in Init and then registered as the container's ICachingService instance.
        /// </summary>
        private ICachingService _cachingService;
        private readonly Garvovex.Connectors.WebPackage.Startup.ProductConfig _productConfig;
        /// <summary>
        /// Fixed at construction; Create uses it to pick the connector settings source, and Init
        /// reports it in the system info log.
        /// </summary>
        private readonly eProductVariant _productVariant;

        /// <summary>
        /// Indicates whether or not this instance can set features such as <see cref="ParamEncryptor"/>
        /// and <see cref="TempStateEncryptor"/>. Used by the config page (to inform UI) and proto commands
        /// to (internally) guard against invalid setting requests.
        /// </summary>
        public bool CanSetKey
        {
            // Always false: keys for this deployment come only from environment variables or from
            // the built-in constants below.
            get { return false; }
        }

        /// <summary>
        /// The path service used to retrieve paths to exe folder, and set dir etc.
        /// </summary>
        public IPathService PathService
        {
            // Calls the factory on every access rather than holding a path service in a field.
            get { return QwcPathService.QwcPathServiceDnc(); }
        }

        /// <summary>
        /// The currently active <see cref="ConnectorFilter"/> for this deployment.
        /// </summary>
        public IConnectorFilter ConnectorFilter { get; private set; }

        /// <summary>
        /// The <see cref="ISourceFilter"/> for this deployment.
        /// </summary>
        public ISourceFilter SourceFilter { get; private set; }

        /// <summary>
        /// The currently active <see cref="IEncryptor"/> for encrypting/decrypting 
        /// connector parameters.
        /// </summary>
        public IEncryptor ParamEncryptor { get; private set; }

        /// <summary>
        /// The currently active <see cref="IEncryptor"/> for encrypting/decrypting 
        /// connector OAuth temp state
        /// </summary>
        public IEncryptor TempStateEncryptor { get; private set; }

        /// <summary>
        /// The currently active <see cref="IConnectorSettingsService"/> which provides the
        /// the CommonDataModel FileServers, SchemaMappings and OverriddenParameters.
        /// </summary>
        public IConnectorSettingsService ConnectorSettingsService { get; private set; }


        /// <summary>
        /// The product configuration for this deployment.
        /// </summary>
        public ProductConfig ProductConfig => _productConfig;

        /// <summary>
        /// Constructor - set any fixed startup config here
        /// </summary>
        public ProductServices_K8s(eProductVariant productVariant)

        {
            _productVariant = productVariant;
            // Derived once from the variant and exposed unchanged through ProductConfig.
            _productConfig = new ProductConfig(_productVariant);

        }

        public void SetLogger(IQwcLogger globalLogger)
        {
            _globalLogger = globalLogger;
        }

        public void Init(KeyState keyState, bool isWebStorageProvider = false)
        {
            // k8s connectors (reference, dcaas) are all web (supporting multi user)
            if (isWebStorageProvider)
            {
                // Asking for a web storage provider stops Init here, before any service is
                // assigned.
                throw new NotImplementedException("Web Storage Providers are not yet supported!");
            }

            //--------------------------------------------------------------------------------

            //Configure connector filter
            var allowReferenceConnector = false;

            #region QWC_ALLOW_REFERENCE_CONNECTOR

            // Only the exact lowercase value "true" enables the reference connector; "True" or "1"
            // give false, although the value is still logged. An unset or empty variable keeps the
            // default false and logs nothing.
            var qwcAllowReferenceConnector = Environment.GetEnvironmentVariable("QWC_ALLOW_REFERENCE_CONNECTOR");
            if (!string.IsNullOrEmpty(qwcAllowReferenceConnector))
            {
                allowReferenceConnector = qwcAllowReferenceConnector == "true";
                _globalLogger.Info(this, $"Allow reference connector set to {allowReferenceConnector} from environment variable {nameof(EnvVarProvider.QWC_ALLOW_REFERENCE_CONNECTOR)}={qwcAllowReferenceConnector}");
            }

            #endregion
            
            // No extra connector names are passed to the filter, only the reference connector
            // flag.
            ConnectorFilter = new DcaasConnectorFilter(allowReferenceConnector, Array.Empty<string>());
            SourceFilter = new DcaasSourceFilter();
            
            var envVarProvider = new EnvironmentVariables();
            var redisConfig = new RedisConfig(envVarProvider, _globalLogger);

            // Runs on the same provider that the next check reads, so that check sees the provider
            // after SetRedisConfigString has run.
            redisConfig.SetRedisConfigString();

            // Any non-empty Redis connection string ends Init with NotSupportedException, so this
            // build continues only with in-memory caching; settings, encryptors and proxy are then
            // never set up.
            if (!string.IsNullOrEmpty(envVarProvider.Get(EnvVarProvider.REDIS_CONNECTIONSTRING)))
            {
                throw new NotSupportedException("RedisCachingService only available in .NET Core build of SDK.");
            }

            _globalLogger.Warn(this, $"{EnvVarProvider.REDIS_CONNECTIONSTRING} not set - using in memory caching service. THIS IS NOT RECOMMENDED FOR PRODUCTION USE.");
            // Reached on every successful Init, so the caching service is always the in-memory
            // one.
            _cachingService = new InMemoryCachingService("QWC");

            _globalLogger.Info(this,
                $"{_cachingService.GetType()} configured as {nameof(ICachingService)}.");

            // For the K8s variant a missing settings file or key throws from Create and aborts
            // Init before either encryptor is configured.
            ConnectorSettingsService = Create(_globalLogger);
           
            // final encryptors
            var tempFileKeyInEnv = envVarProvider.GetSecret(EnvVarProvider.QWC_ENC_KEY_FOR_TEMP_STATE_FILE, _globalLogger);

            // Only null or empty counts as missing; unlike the whitespace check used for the
            // connector settings key, a whitespace-only value is passed to AesEncryption as the
            // key.
            if (String.IsNullOrEmpty(tempFileKeyInEnv))
            {
                // user hasn't overridden the key in option env file
                _globalLogger.Warn(this, $"No custom encryption key set in {EnvVarProvider.QWC_ENC_KEY_FOR_TEMP_STATE_FILE} for {nameof(TempStateEncryptor)} - using internal key. THIS IS NOT RECOMMENDED FOR PRODUCTION USE.");
                TempStateEncryptor = new AesEncryption(QSEoK_TempStateKey);
            }
            else
            {
                _globalLogger.Info(this, $"Configuring {nameof(TempStateEncryptor)} using key from {EnvVarProvider.QWC_ENC_KEY_FOR_TEMP_STATE_FILE} environment variable.");
                TempStateEncryptor = new AesEncryption(tempFileKeyInEnv);
            }

            // Same fallback rule as the temp state key but applied independently, so one key can
            // come from the environment while the other uses its built-in value.
            var paramFileKeyInEnv = envVarProvider.GetSecret(EnvVarProvider.QWC_ENC_KEY_FOR_PARAMS_FILE, _globalLogger);

            if (String.IsNullOrEmpty(paramFileKeyInEnv))
            {
                // user hasn't overridden the key in option env file
                _globalLogger.Warn(this, $"No custom encryption key set in {EnvVarProvider.QWC_ENC_KEY_FOR_PARAMS_FILE} for {nameof(ParamEncryptor)} - using internal key. THIS IS NOT RECOMMENDED FOR PRODUCTION USE.");
                ParamEncryptor = new AesEncryption(QSEoK_ParamKey);
            }
            else
            {
                _globalLogger.Info(this, $"Configuring {nameof(ParamEncryptor)} using key from {EnvVarProvider.QWC_ENC_KEY_FOR_PARAMS_FILE} environment variable.");
                ParamEncryptor = new AesEncryption(paramFileKeyInEnv);
            }

            //------------------------------------------
            bool useProxy = false;
            // Starts as an all-null config so Web.SetupProxy always receives one, even when no
            // proxy is used.
            var proxyConfig = new ProxyConfig(null, null, null, null);

            #region QWC_PROXY

            var qwcProxy = Environment.GetEnvironmentVariable("QWC_PROXY");
            if (!string.IsNullOrEmpty(qwcProxy))
            {
                // Example: "proxy.local:3128" enables the proxy with no credentials; "proxy.local"
                // only logs a warning, and Init continues without a proxy.
                if (IsValidProxy(qwcProxy))
                {
                    useProxy = true;
                    proxyConfig = new ProxyConfig(qwcProxy, null, null, null);
                    _globalLogger.Info(this, $"Proxy set to '{qwcProxy}' from environment variable {nameof(EnvVarProvider.QWC_PROXY)}");
                }
                else
                {
                    _globalLogger.Warn(this, $"Invalid proxy '{qwcProxy}' from environment variable {nameof(EnvVarProvider.QWC_PROXY)}. Format is 'host:port'");
                }
            }

            #endregion

            // Called in both cases, with useProxy false when QWC_PROXY was missing or rejected.
            Web.SetupProxy(useProxy, proxyConfig);
            string proxyMsg = useProxy ? $"Proxy set to '{proxyConfig.ProxyAddress}'." : "Proxy not set.";
            _globalLogger.Info(typeof(QwcIntegratedHelpers), proxyMsg);

            // Runs only after every service property and the proxy have been set.
            ConfigHelper.CommonSetup(_globalLogger);

            _globalLogger.Info(typeof(ProductServices_K8s), SystemInfoHelper.GetSystemInfoMessage(_productVariant));
            // GC information is logged at startup whatever QWC_LOG_GC says.
            _globalLogger.Info(typeof(ProductServices_K8s), SystemInfoHelper.GetGcInfo());
        }

        /// <summary>
        /// Builds the connector settings service for the constructor's variant. K8s reads the
        /// encrypted file named by CONNECTOR_SETTINGS_FILE, checking in order that the variable is
        /// set, the file exists and the key is not blank, and throws QwcException at the first
        /// failure. DataPrep uses the built-in key and no file, and every other variant throws.
        /// </summary>
        private IConnectorSettingsService Create(IQwcLogger logger)
        {
            if (_productVariant == eProductVariant.K8s)
            {
                var sysEnv = new EnvironmentVariables();
                var filePath = sysEnv.Get(EnvVarProvider.CONNECTOR_SETTINGS_FILE);
                if (string.IsNullOrEmpty(filePath))
                {
                    throw new QwcException($"Missing value for environment variable {nameof(EnvVarProvider.CONNECTOR_SETTINGS_FILE)}.");
                }

                if (!File.Exists(filePath))
                {
                    throw new QwcException($"Missing file '{filePath}' please check environment variable {nameof(EnvVarProvider.CONNECTOR_SETTINGS_FILE)}.");
                }
                
                var encryptionKeyForFileContent = sysEnv.GetSecret(EnvVarProvider.QWC_ENC_KEY_FOR_CONNECTOR_SETTINGS_FILE, logger);

                // Whitespace-only keys are rejected here as well as empty ones, so "   " throws.
                if (String.IsNullOrWhiteSpace(encryptionKeyForFileContent))
                {
                    throw new QwcException($"Missing value for environment variable {nameof(EnvVarProvider.QWC_ENC_KEY_FOR_CONNECTOR_SETTINGS_FILE)} - this is needed to decrypt '{filePath}'.");
                }
                
                logger.Info(typeof(ProductServices_K8s), $"Configuring connector settings encryptor using key from {nameof(EnvVarProvider.QWC_ENC_KEY_FOR_CONNECTOR_SETTINGS_FILE)} environment variable.");
                // Only a hash of the trimmed key is written, at trace level; the encryptor on the
                // next line receives the untrimmed value.
                logger.Trace(typeof(ProductServices_K8s), $"About to create encryptor with key (hash) '{Security.Hash(encryptionKeyForFileContent.Trim())}'.");
                var csEncryptor = new AesEncryption(encryptionKeyForFileContent);
                return new ConnectorSettingsService(IntegratedConnectorSettings.CreateQcsSettings(filePath, csEncryptor, logger));
            }
            else if (_productVariant == eProductVariant.DataPrep)
            {
                logger.Info(typeof(ProductServices_K8s), $"Configuring connector settings encryptor using default key.");
                return new ConnectorSettingsService(IntegratedConnectorSettings.CreateQSEoKSettings(new AesEncryption(QSEoK_ConnectorSettingsKey), logger));
            }
            else
            {
                // The constructor accepts any variant, so an unsupported one only fails here,
                // during Init.
                throw new QwcException($"Unexpected {nameof(eProductVariant)}='{_productVariant}'");
            }
        }

        private static bool IsValidProxy(string proxyFromEnvVar)
        {
            return !string.IsNullOrEmpty(proxyFromEnvVar) && proxyFromEnvVar.Contains(":");
        }

        public void RegisterAdditionalDependencies(ContainerBuilder containerBuilder)
        {
            // Registers the instance built in Init, so Init must already have run.
            containerBuilder.RegisterInstance(_cachingService)
                .As<ICachingService>();

            // One OAuth flow state manager per lifetime scope, with Autofac attribute filtering
            // enabled for its constructor parameters.
            containerBuilder.RegisterType<CachingServiceBackedOAuthFlowStateMgr>()
                .As<IOAuthFlowStateMgr>()
                .WithAttributeFiltering()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Builds the logging settings from environment variables only; nothing set by Init is
        /// used.
        /// </summary>
        public LoggingConfig GetLoggingConfig(CommonSDK.ExecutionMode executionMode, string tidyPipeName)
        {
            // Defaults that apply when QWC_LOG_LEVEL is unset or empty.
            var sdkLogLevel = LogSDKQLikViewQvxLibraryLogging::LoggingLevel.Warn;
            var qwcLogLevel = eLogLevel.Info;

            var loggingType = "CONSOLE";
            var logGcInfo = false;

            // One QWC_LOG_LEVEL value sets both levels: it is converted for the SDK logger and
            // parsed for the connector logger.
            var qwcLogLevelEnvVar = Environment.GetEnvironmentVariable(EnvVarProvider.QWC_LOG_LEVEL);
            if (!string.IsNullOrEmpty(qwcLogLevelEnvVar))
            {
                sdkLogLevel = DeployConfigHelper.ConvertFromQwcLevel(qwcLogLevelEnvVar);
                qwcLogLevel = DeployConfigHelper.ParseQwcLevel(qwcLogLevelEnvVar);
            }

            var qwcLogGcInfoEnvVar = Environment.GetEnvironmentVariable(EnvVarProvider.QWC_LOG_GC);
            // Only the exact string "true" turns on GC logging; "True" or "1" leave it off.
            if (qwcLogGcInfoEnvVar == "true")
            {
                logGcInfo = true;
            }

            // Logging always goes to the console, and API call logging always follows the
            // LogApiCalls constant.
            var config = new LoggingConfig
            {
                ExecutionMode = executionMode,
                LogApiCalls = LogApiCalls,
                SdkLoggingLevel = sdkLogLevel,
                LoggingLevel = qwcLogLevel,
                LoggingType = loggingType,
                PipeName = tidyPipeName,
                LogGc = logGcInfo
            };

            return config;
        }
        
        /// <summary>
        /// Built-in keys: the first is used by Create for the DataPrep variant, and the other two
        /// are Init's fallbacks when the temp state or parameter key variable is empty.
        /// </summary>
        private static readonly string QSEoK_ConnectorSettingsKey = "efe_cs_1:<CONNECTOR_SETTINGS_KEY_PLACEHOLDER>";
        private static readonly string QSEoK_TempStateKey = "efe_tmp_1:<TEMP_STATE_KEY_PLACEHOLDER>";
        private static readonly string QSEoK_ParamKey = "efe_prm_1:<PARAM_KEY_PLACEHOLDER>";

        private static readonly bool LogApiCalls = true;
    }
}
