/*
 * Declares the services a product supplies to connector startup: a logger setter, initialization
 * from a key state, path, filter and settings services, two encryptors, product configuration, and
 * a logging configuration chosen per execution mode. It also exposes a hook for extra Autofac
 * registrations.
 */
using Autofac;

namespace CaldaRix.Startup
{
    public interface IProductServices
    {
        bool CanSetKey { get; }
        void SetLogger(APIConnectorInterfaces.Interfaces.Connector_Services.IQwcLogger globalQwcLogger);
        /// <summary>
        /// The isWebStorageProvider argument defaults to false, so callers that omit it request the
        /// non-storage-provider initialization.
        /// </summary>
        void Init(Garvovex.Connectors.WebPackage.KeyState keyState, bool isWebStorageProvider = false);
        Garvovex.Connectors.WebPackage.Services.IPathService PathService { get; }
        APIConnectorInterfaces.Interfaces.IConnectorFilter ConnectorFilter { get; }
        Garvovex.Connectors.WebPackage.QWC.ISourceFilter SourceFilter { get; }
        APIConnectorInterfaces.Interfaces.Connector_Services.IEncryptor ParamEncryptor { get; }
        APIConnectorInterfaces.Interfaces.Connector_Services.IEncryptor TempStateEncryptor { get; }
        Garvovex.Connectors.WebPackage.Services.IConnectorSettingsService ConnectorSettingsService { get; }
        /// <summary>
        /// Implementations add their own registrations to the given Autofac builder before the
        /// container is built.
        /// </summary>
        void RegisterAdditionalDependencies(ContainerBuilder containerBuilder);
        Garvovex.Connectors.WebPackage.Startup.ProductConfig ProductConfig { get; }
        Garvovex.Connectors.WebPackage.QWC.Logging.LoggingConfig GetLoggingConfig(Garvovex.Connectors.SDK.Common.ExecutionMode executionMode, string tidyPipeName);
    }
}
