/*
 * Starts the connector process: it builds product services, handles a key-setting run, sets up
 * logging and an Autofac container, then runs the server over a named pipe and returns its exit
 * code. Main builds one KeyState and one ConnectorFactory and passes the same objects to product
 * setup and to Configure, so the container hands out those instances. Configure must finish before
 * the container is built. Product-specific registrations are added last.
 */
using APIConnectorEngine.Dalnebex;
using APIConnectorInterfaces;
using APIConnectorInterfaces.Interfaces.Connector_Interfaces;
using APIConnectorInterfaces.Interfaces.Connector_Services;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using Autofac.Features.AttributeFilters;
using Autofac.Features.ResolveAnything;
using GarvovexView.Qvx.QvxLibrary.Logging;
using Garvovex.Connectors.SDK.Common;
using Garvovex.Connectors.SDK.Common.Encryption;
using Garvovex.Connectors.SDK.Common.Factories;
using Garvovex.Connectors.SDK.Common.JSON;
using Garvovex.Connectors.SDK.Common.Metadata;
using Garvovex.Connectors.SDK.Common.Services;
using Garvovex.Connectors.SDK.Common.Source;
using Garvovex.Connectors.SDK.Common.Windows;
using Garvovex.Connectors.WebPackage;
using Garvovex.Connectors.WebPackage.Commands;
using Garvovex.Connectors.WebPackage.JSON;
using Garvovex.Connectors.WebPackage.Metadata;
using Garvovex.Connectors.WebPackage.QWC;
using Garvovex.Connectors.WebPackage.QWC.Factories;
using Garvovex.Connectors.WebPackage.QWC.Logging;
using Garvovex.Connectors.WebPackage.Services;
using Garvovex.Connectors.WebPackage.Startup;
using Garvovex.Connectors.WebPackage.Wsp.Services;
using Garvovex.Connectors.WebPackage.Wsp.StorageProviders;
using System;
using ProductConfig = Garvovex.Connectors.WebPackage.Startup.ProductConfig;
using IProductServices = CaldaRix.Startup.IProductServices;

namespace QvWebStorageProviderConnectorPackage
{
    public class Program
    {
        /// <summary>
        /// Returns 1 after a key-setting run or after an unhandled exception; otherwise it returns
        /// whatever Server.Run returns.
        /// </summary>
        public static int Main(string[] args)
        {
            IProductServices productServices = ConfigFactory.Build();

            // A "key" argument only takes effect when the product allows key setting; then the
            // process stores the key and exits without starting the server.
            if (productServices.CanSetKey)
            {
                var namedArgs = KeyHelper.GetNamedArguments(args);

                if (namedArgs.ContainsKey("key"))
                {
                    KeyHelper.SetKey(namedArgs, productServices.PathService, default(ExecutionMode));
                    return 1;
                }
            }

            // Parsing happens after the key check, so a key-setting run never reaches server
            // argument handling.
            var executionMode = Server.GetExecutionInfo(args, out var parameters);

            var pipeName = Server.GetPipeName(args);
            // for logging reasons
            // removes the prefix and leaves just the unique identifier
            // used to ensure we get the same logger back from the loggerfactory.
            var tidyPipeName = PipeNameHelper.TidyUpPipeName(pipeName);
            // The logger factory and logger are created outside the try block so that the catch
            // and finally blocks can use them; failures in ConfigFactory.Build or here are not
            // caught.
            var loggerFactory = new QwcLoggerFactory(productServices.GetLoggingConfig(executionMode, tidyPipeName));

            var logger = loggerFactory.GlobalLogger;
            // The logger is set before Init so that anything Init logs has somewhere to go.
            productServices.SetLogger(logger);

            try
            {
                // This same KeyState object is filled by Init and later registered as IKeyState,
                // so components share the state Init produced.
                var apiKeyState = new KeyState();
                productServices.Init(apiKeyState, true);

                logger.Trace(typeof(Program), "Configuring connector");

                // The lambda captures this variable rather than its value, so IContainer resolves
                // to the built container only after it is assigned below; as a single instance,
                // whatever is first resolved is cached.
                IContainer container = null;
                var containerBuilder = new ContainerBuilder();
                containerBuilder.Register(c => container).As<IContainer>().SingleInstance();
                Configure(containerBuilder, loggerFactory, productServices, apiKeyState);
                // Lets concrete types with no explicit registration still be built on demand, with
                // their dependencies taken from the registrations above.
                containerBuilder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource());

                // The using block disposes the container, and the components it owns, once Run
                // returns or throws.
                using (var preBuiltContainer = containerBuilder.Build())
                {
                    container = preBuiltContainer;

                    //resolve cache service and disable caching, we manage it ourselves here
                    container.Resolve<TableInfoCacheService>().CachingEnabled = false;

                    logger.Trace(typeof(Program), "Running server");

                    return container.Resolve<Server>().Run(executionMode, parameters, pipeName);
                }
            }
            catch (Exception e)
            {
                logger.Error(typeof(Program), e, "Unhandled exception.");
            }
            finally
            {
                // Runs on success, failure and early return alike, so loggers are always flushed
                // before the process exits.
                loggerFactory.ShutdownLoggers();
            }

            return 1;
        }

        /// <summary>
        /// Registers the services the server needs, most taken from the product services object;
        /// lifetimes vary between single instance, per lifetime scope and externally owned.
        /// </summary>
        private static void Configure(ContainerBuilder containerBuilder, IQwcLoggerFactory loggerFactory, IProductServices productServices, KeyState keyState)
        {
            containerBuilder.RegisterType<Server>();

            containerBuilder.RegisterType<DummyEncryptionService>().As<IEncryptionService>().InstancePerLifetimeScope();

            containerBuilder.RegisterInstance(loggerFactory)
                .As<IQwcLoggerFactory>()
                .SingleInstance();

            // Built eagerly because the same instance is also passed straight to GetAllConnectors
            // below as well as being served by the container.
            var connectorFactory = new ConnectorFactory(productServices.ConnectorFilter);
            containerBuilder.RegisterInstance(connectorFactory)
                .As<ConnectorFactory>()
                .SingleInstance();

            containerBuilder.RegisterInstance(loggerFactory.GlobalLogger)
                .As<IQwcLogger>()
                .SingleInstance();

            containerBuilder.RegisterInstance(loggerFactory.BaseLogger)
                .As<ILogger>()
                .SingleInstance();

            containerBuilder.RegisterInstance(productServices.ConnectorSettingsService)
                .As<IConnectorSettingsService>()
                .SingleInstance();

            containerBuilder.RegisterInstance(productServices.PathService)
                .As<IPathService>();

            // Both encryptors share the IEncryptor type, so they are keyed by property name
            // ("ParamEncryptor", "TempStateEncryptor"); consumers registered
            // WithAttributeFiltering can pick one with a KeyFilter attribute on a constructor
            // parameter.
            containerBuilder.RegisterInstance(productServices.ParamEncryptor)
                .Keyed<IEncryptor>(nameof(productServices.ParamEncryptor));

            containerBuilder.RegisterInstance(productServices.TempStateEncryptor)
                .Keyed<IEncryptor>(nameof(productServices.TempStateEncryptor));

            // Registered as its own concrete type, so it is resolved by ProductConfig rather than
            // by an interface.
            containerBuilder.RegisterInstance(productServices.ProductConfig);

            #region Storage Provider 

            containerBuilder.RegisterType<QwcConnectorFactory>().As<IQwcConnectorFactory>()
                .WithAttributeFiltering()
                .SingleInstance();

            containerBuilder.RegisterType<CachingServiceResolver>()
                .As<ICachingServiceResolver>()
                .SingleInstance();

            // Connectors are read twice for the same product variant: once in the default context
            // and once restricted to the staging-database variant; both lists feed the metadata
            // service and the connector metadata.
            var universalConnectors = ConnectorMetadataHelper.GetAllConnectors(connectorFactory,
                ConnectorContext.Get(productServices.ProductConfig.ProductVariant),
                productServices.ConnectorSettingsService,
                productServices.ParamEncryptor,
                loggerFactory.GlobalLogger);

            var stagingDBConnectors = ConnectorMetadataHelper.GetAllConnectors(connectorFactory,
                ConnectorContext.Get(productServices.ProductConfig.ProductVariant, eConnectorVariant.StagingDatabaseOnly),
                productServices.ConnectorSettingsService,
                productServices.ParamEncryptor,
                loggerFactory.GlobalLogger);

            var metadataService = new WebPackageSourceMetadataService(universalConnectors,
                stagingDBConnectors,
                productServices.SourceFilter,
                loggerFactory.GlobalLogger);

            containerBuilder.RegisterInstance(metadataService)
                .As<ISourceMetadataService>()
                .SingleInstance();

            containerBuilder.RegisterInstance(productServices.SourceFilter)
                .As<ISourceFilter>()
                .SingleInstance();

            // This metadata decides below which storage providers get registered at all.
            var connectorMetadata = ConnectorMetadataHelper.GetConnectorMetadata(universalConnectors, stagingDBConnectors, productServices.SourceFilter, true);

            // Keyed only, so it cannot be resolved by plain type; a consumer must ask for the
            // "ConnectorMetadata" key, for example through a KeyFilter parameter.
            containerBuilder.RegisterInstance(connectorMetadata)
                .Keyed<ConnectorMetadata>("ConnectorMetadata");

            containerBuilder.RegisterInstance(keyState)
                .As<IKeyState>()
                .SingleInstance();

            containerBuilder.RegisterType<ConnectorMetadataService>()
                .As<IConnectorMetadataService>()
                .WithAttributeFiltering()
                .InstancePerLifetimeScope();

            // The container does not dispose these connections; whoever resolves one must dispose
            // it.
            containerBuilder.RegisterType<WebPackageConnectorSourceConnection>().As<ISourceConnection>().ExternallyOwned();
            containerBuilder.RegisterType<GetTokenCommand>()
                .WithAttributeFiltering();
            containerBuilder.RegisterType<JsonRequestHandler>().As<IJsonRequestHandler>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultEditRequestHandler>().As<IEditRequestHandler>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<WebPackageConnectionPropertiesFactory>().As<IConnectionPropertiesFactory>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<WebPackageConnectionDataReaderFactory>().As<IConnectorSourceDataReaderFactory>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultSourceConnectionFactory>().As<ISourceConnectionFactory>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<TestConnectionServiceStorageProvider>().As<ITestConnectionService>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<WebStorageProviderQueryParserService>().As<IQueryParserService>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultQueryBuilderService>().As<IQueryBuilderService>().InstancePerLifetimeScope();     
            containerBuilder.RegisterType<DefaultPropertiesEditingAdapter>().As<IPropertiesEditingAdapter>().InstancePerLifetimeScope();
            // Both controllers are also registered as plain IEditorController; under Autofac's
            // last-registration-wins rule an unkeyed request gets CustomSelectEditController, so
            // use the keys to pick a specific one.
            containerBuilder.RegisterType<CustomConnectionEditController>().Keyed<IEditorController>("ConnectionEditorController").As<IEditorController>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<CustomSelectEditController>().Keyed<IEditorController>("SelectEditorController").As<IEditorController>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<CommandFactory>().As<ICommandFactory>().InstancePerLifetimeScope();
            containerBuilder.RegisterType<DefaultSelectPropertiesOverrider>().As<ISelectPropertiesOverrider>().InstancePerLifetimeScope();

            #region Storage Provider

            // Each provider is registered only when its source key exists in the metadata. For an
            // unkeyed IFileStorageProvider the last registered one wins: if only Dropbox and
            // Google Drive are present, Google Drive is returned. If none are present, any request
            // for IFileStorageProvider fails to resolve.
            if (connectorMetadata.SourceConfigurationsDictionary.ContainsKey("File_AmazonS3Connector"))
                containerBuilder.RegisterType<AmazonS3StorageProvider>()
                    .As<IFileStorageProvider>()
                    .Keyed<IFileStorageProvider>("File_AmazonS3Connector")
                    .InstancePerLifetimeScope();

            if (connectorMetadata.SourceConfigurationsDictionary.ContainsKey("File_DropboxConnector"))
                containerBuilder.RegisterType<DropboxStorageProvider>()
                    .As<IFileStorageProvider>()
                    .Keyed<IFileStorageProvider>("File_DropboxConnector")
                    .InstancePerLifetimeScope();

            if (connectorMetadata.SourceConfigurationsDictionary.ContainsKey("File_OneDriveConnectorV2"))
                containerBuilder.RegisterType<OneDriveStorageProvider>()
                    .As<IFileStorageProvider>()
                    .Keyed<IFileStorageProvider>("File_OneDriveConnectorV2")
                    .InstancePerLifetimeScope();

            if (connectorMetadata.SourceConfigurationsDictionary.ContainsKey("File_GoogleDriveConnector"))
                containerBuilder.RegisterType<GoogleDriveStorageProvider>()
                    .As<IFileStorageProvider>()
                    .Keyed<IFileStorageProvider>("File_GoogleDriveConnector")
                    .InstancePerLifetimeScope();

            #endregion

            #endregion

            // Runs after every registration above, so under Autofac's last-registration-wins rule
            // product registrations here replace earlier defaults for unkeyed requests.
            productServices.RegisterAdditionalDependencies(containerBuilder);
        }
    }
}
