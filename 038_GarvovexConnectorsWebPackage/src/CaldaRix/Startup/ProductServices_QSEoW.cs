using System;
using System.Linq;
using GarvovexView.Qvx.QvxLibrary.Services;
using Autofac;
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
using Garvovex.Connectors.WebPackage.WindowsWSP;

namespace CaldaRix.Startup
{
    /// <summary>
    /// Configures services for the product
    /// </summary>
    public class ProductServices_QSEoW : IProductServices
    {
        private IQwcLogger _globalLogger;
        private readonly Garvovex.Connectors.WebPackage.Startup.ProductConfig _productConfig;
        private readonly DeployConfig _deployConfig;
        private readonly eProductVariant _productVariant;

        /// <summary>
        /// Indicates whether or not this instance can set features such as <see cref="ParamEncryptor"/>
        /// and <see cref="TempStateEncryptor"/>. Used by the config page (to inform UI) and proto commands
        /// to (internally) guard against invalid setting requests.
        /// </summary>
        public bool CanSetKey
        {
            // Unlike the container deployment, this one allows keys to be set.
            get { return true; }
        }

        /// <summary>
        /// The path service used to retrieve paths to exe folder, and set dir etc.
        /// </summary>
        public IPathService PathService
        {
            // A new path service is created on each access.
            get { return new QwcPathService(); }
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
        /// The currently active <see cref="ConnectorSettingsService"/> which provides the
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
        public ProductServices_QSEoW(DeployConfig deployConfig, eProductVariant productVariant)
        {
            _deployConfig = deployConfig;
            _productVariant = productVariant;
            _productConfig = new ProductConfig(_productVariant);
        }

        public void SetLogger(IQwcLogger globalLogger)
        {
            _globalLogger = globalLogger;
        }

        public void Init(KeyState keyState, bool isWebStorageProvider = false)
        {
            // ---------------------------------------------------------------------
            // configure filter
            // start with what the deployment config settings
            bool allowReferenceConnector = _deployConfig.AllowReferenceConnector;
            // Pre-release connectors are enabled only by this exact, case-sensitive feature flag
            // name, and a null flag list means disabled.
            bool allowPreReleaseConnectors =
                _deployConfig.FeatureFlags != null &&
                _deployConfig.FeatureFlags.Contains("File_GoogleDriveConnector");

            // Web storage providers get their own filters, which alone take the pre-release flag;
            // the ordinary filters take only the reference-connector setting.
            if (!isWebStorageProvider)
            {
                ConnectorFilter = new WindowsConnectorFilter(allowReferenceConnector);
                SourceFilter = new WindowsSourceFilter();
            }
            else
            {
                {
                    ConnectorFilter =
                        new WindowsWspConnectorFilter(allowPreReleaseConnectors);
                    SourceFilter = new WindowsWspSourceFilter(allowPreReleaseConnectors);
                }
            }

            // ---------------------------------------------------------------------

            // QSEoW can not have custom keys for connector settings 
            ConnectorSettingsService =
                new ConnectorSettingsService(
                    IntegratedConnectorSettings.CreateQSEoWSettings(
                        new AesGcmEncryption(QSEoW_ConnectorSettingsKey), _globalLogger));
            // ---------------------------------------------------------------------
            // OAuth Temp state.
            // QSEoW can have custom keys
            var keyPrefix = QSEoW_TempStateKeyIdPrefix;
            // The temp-state key is read through a key provider from the keys folder, using the
            // temp-state prefix.
            var tempStateKeyProvider = new KeyProvider(keyPrefix, PathService.KeysPath(), _globalLogger);
            TempStateEncryptor = new AesGcmEncryption(tempStateKeyProvider.GetKey());

            // ---------------------------------------------------------------------
            // params

            // Automatic upgrade through use of the UpgradingEncryptor.

            keyPrefix = QSEoW_ParamKeyIdPrefix; // the well known key prefix
            var keyProvider = new KeyProvider(keyPrefix, PathService.KeysPath(), _globalLogger);
            // A null value means no parameter key was explicitly set, and the no-key encryptor is
            // used for that path.
            var keyValue = keyProvider.GetKeyIfExplicitlySet();
            // This is always marked as needing a key, and is marked explicitly set only when a key
            // value was found.
            keyState.SetRequiresKey();
            IEncryptor decryptor;
            if (keyValue == null)
            {
                decryptor = new NoKeySetEncryptor();
            }
            else
            {
                keyState.SetAsExplicitlySet();
                decryptor = new AesGcmEncryption(keyValue);
            }

            // The upgrading encryptor combines the built-in AES key with the explicitly set
            // AES-GCM key, or with the no-key encryptor when none is set.
            ParamEncryptor = new UpgradingEncryptor(
                new AesEncryption(QSEoW_ParamKey), 
                decryptor, 
                _globalLogger);
            // ---------------------------------------------------------------------
            // proxy
            bool hasProxy = _deployConfig.Proxy.UseProxy;
            // The proxy password Value is read even when UseProxy is false, so Proxy and
            // ProxyPassword must not be null.
            var proxyConfig = new ProxyConfig(_deployConfig.Proxy.ProxyAddress,
                _deployConfig.Proxy.ProxyUsername,
                _deployConfig.Proxy.ProxyDomain,
                _deployConfig.Proxy.ProxyPassword.Value);
            Web.SetupProxy(hasProxy, proxyConfig);
            string proxyMsg = hasProxy ? $"Proxy set to '{proxyConfig.ProxyAddress}'." : "Proxy not set.";
            _globalLogger.Info(typeof(QwcIntegratedHelpers), proxyMsg);

            ConfigHelper.CommonSetup(_globalLogger);

            _globalLogger.Info(typeof(ProductServices_QSEoW), SystemInfoHelper.GetSystemInfoMessage(_productVariant));
        }

        public void RegisterAdditionalDependencies(ContainerBuilder containerBuilder)
        {
            containerBuilder.RegisterType<FileBackedOAuthFlowStateMgr>()
                .As<IOAuthFlowStateMgr>()
                .WithAttributeFiltering()
                .InstancePerLifetimeScope();
        }

        public LoggingConfig GetLoggingConfig(CommonSDK.ExecutionMode executionMode, string tidyPipeName)
        {
            // A null logging type is passed, unlike the container deployment, which uses
            // "CONSOLE".
            string loggingType = null;

            var config = new LoggingConfig
            {
                ExecutionMode = executionMode,
                LogApiCalls = _deployConfig.LogAPICalls,
                SdkLoggingLevel = DeployConfigHelper.ConvertFromQwcLevel(this._deployConfig.LoggingLevel),
                LoggingLevel = DeployConfigHelper.ParseQwcLevel(this._deployConfig.LoggingLevel),
                LoggingType = loggingType,
                PipeName = tidyPipeName
            };

            return config;
        }

        internal static readonly string QSEoW_ConnectorSettingsKey = "qseow_cs_1:<CONNECTOR_SETTINGS_KEY_PLACEHOLDER>";
        /// <summary>
        /// This is a key id prefix used to find the key in the keys folder, not a key itself.
        /// </summary>
        internal static readonly string QSEoW_TempStateKeyIdPrefix = "qseow_tmp";

        // the well known prefix but can be change in a custom installer (at post-install-time)
        // only used for QSEoW - other products have this key set in the binaries
        internal static readonly string QSEoW_ParamKeyIdPrefix = "qseow_prm";
        
        private static readonly string QSEoW_ParamKey = "sta_gen_1:<PARAM_KEY_PLACEHOLDER>";
    }

}
